/*
 * Makes a GUI element open url when clicked. With a GUIText, it swaps to hoverMaterial while under
 * the mouse. Otherwise it uses the GUITexture and, while hovered, shows a bordered feedback
 * texture in a child object.
 */
using UnityEngine;

public class LinkScript : MonoBehaviour
{
    public string url;

    public Material linkMaterial;
    public Material hoverMaterial;

    public Texture guiTextureFeedbackTexture;
    public float guiTextureFeedbackBoxBorderSize = 5f;

    void Start()
    {
        if (guiText)
        {
            guiText.material = linkMaterial;
        }
    }

    void Update()
    {
        if (guiText)
        {
            if (guiText.HitTest(Input.mousePosition))
            {
                guiText.material = hoverMaterial;
                if (Input.GetMouseButtonDown(0))
                {
                    Application.OpenURL(url);
                }
            }
            else
            {
                guiText.material = linkMaterial;
            }
        }
        else
        {
            if (guiTexture.HitTest(Input.mousePosition))
            {
                // Having no child means no feedback box exists yet, so only one is made per hover;
                // any other child would also stop it from being made.
                if (transform.childCount == 0)
                {
                    GameObject feedbackBox = new GameObject("HoverFeedback");
                    feedbackBox.transform.parent = transform;
                    Vector3 newPos = transform.position;
                    newPos.z -= 0.1f;
                    feedbackBox.transform.position = newPos;
                    feedbackBox.AddComponent<GUITexture>();
                    Rect newPixelInset = guiTexture.pixelInset;
                    // The inset grows by the border on every side: a 100 by 40 inset at (0,0) with
                    // border 5 becomes 110 by 50 at (-5,-5).
                    newPixelInset.x -= guiTextureFeedbackBoxBorderSize;
                    newPixelInset.y -= guiTextureFeedbackBoxBorderSize;
                    newPixelInset.width += 2 * guiTextureFeedbackBoxBorderSize;
                    newPixelInset.height += 2 * guiTextureFeedbackBoxBorderSize;
                    feedbackBox.guiTexture.pixelInset = newPixelInset;
                    feedbackBox.guiTexture.texture = guiTextureFeedbackTexture;
                }

                if (Input.GetMouseButtonDown(0))
                {
                    Application.OpenURL(url);
                }
            }
            else
            {
                if (transform.childCount > 0)
                {
                    // Leaving the link removes the first child, which is the feedback box.
                    Destroy(transform.GetChild(0).gameObject);
                }
            }
        }
    }
}
