using UnityEngine;

/// <summary>
/// Scales and fades a UI element by how close its screen x is to the screen centre: full size and
/// opacity at the centre, shrinking toward both edges.
/// </summary>
public class Magnifier : MonoBehaviour
{
    
    /// <summary>
    /// maximum growth of the button, if zero then no growth is possible
    /// </summary>
    public float maxScaleFactor = 1.8f;
    /// <summary>
    /// minimum reduction of the button or starting scale of the button, default is 1
    /// </summary>
    public float minScaleFactor = 1f;
    /// <summary>
    /// Camera reference(drag your camera, you are working with, otherwise effect would be weird)
    /// </summary>
    public Camera cam;
    /// <summary>
    /// Would you prefer transparency effect behavior as well? default is True
    /// </summary>
    public bool TransparencyEffect = true;
    /// <summary>
    /// transparency from 0 to 1, so maximum would be 1, default is 1
    /// </summary>
    public float maxTransparencyFactor = 1f;
    /// <summary>
    /// minimum transparency will be when item is on the edges of the screen, default is 0.2f
    /// </summary>
    public float minTransparencyFactor = 0.2f;
    /// <summary>
    /// enables scaling of the button
    /// </summary>
    public bool CenterScaling;

    private float percentage;
    private float scale;
    private float transparency;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Screen.width / 2 is integer division, so on an odd width the centre is rounded down.
        if (cam.WorldToScreenPoint(transform.position).x >= Screen.width / 2)
        {
            //scale calculation 
            percentage = ((cam.WorldToScreenPoint(transform.position).x * 100) / (Screen.width / 2)) - 100;
            scale = maxScaleFactor - ((percentage / 100) * maxScaleFactor);

            //transparency calculation
            transparency = maxTransparencyFactor - ((percentage / 100) * maxTransparencyFactor);
        }
        else if (cam.WorldToScreenPoint(transform.position).x < Screen.width / 2)
        {
                
                // Left half: percent of the way from the left edge to the centre; x = 250 of 1000
                // gives 50, so scale 0.9 before clamping.
                percentage = ((cam.WorldToScreenPoint(transform.position).x * 100) / (Screen.width / 2));
                scale = (percentage / 100) * maxScaleFactor;

                transparency = (percentage / 100) * maxTransparencyFactor;
        }

        // With the defaults the 0.9 results clamp up to 1, so minScaleFactor is the size at and
        // near the edges.
        scale = Mathf.Clamp(scale, minScaleFactor, maxScaleFactor);
        transparency = Mathf.Clamp(transparency, minTransparencyFactor, maxTransparencyFactor);


        if (CenterScaling)
        {
            transform.localScale = new Vector3(scale, scale, scale);
        }
        if (TransparencyEffect)
        {
            // Replaces the whole colour with white, dropping any tint set on the Image.
            transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, transparency);
        }
    }
}
