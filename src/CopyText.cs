using UnityEngine;

/// <summary>
/// Needs a TextMesh on this same object; Update copies into it.
/// </summary>
public class CopyText : MonoBehaviour
{
    //  The text mesh on this object.
    private TextMesh myTextMesh;

    //  The text mesh that we will copy.
    public TextMesh textToCopy;

    //  Set up the text mesh. This is the post-initializer.
    void Start()
    {
        myTextMesh = GetComponent<TextMesh>();
    }

    //  Copy the text from the source text mesh
    //  into our own text mesh.
    void Update()
    {
        // With no source assigned, our text keeps its last value.
        if (textToCopy != null)
        {
            myTextMesh.text = textToCopy.text;
        }
    }

}
