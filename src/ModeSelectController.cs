/*
 * A mouse press anywhere sets the shared touchingScreen flag. A later release over an enabled
 * extreme, classic or shop texture plays a click, clears the flag and loads the matching scene.
 */
using UnityEngine;

[AddComponentMenu("Control Script/ModeSelectControl")]

public class ModeSelectController : MonoBehaviour
{
    public GUITexture extremeMode;
    public GUITexture classicMode;
    public GUITexture shopMode;

    public AudioClip audioClick;

    private ControlBasics gameControl;

    // Use this for initialization
    void Start()
    {
        // Get a reference to the game control object
        GameObject gameControllerObject = GameObject.FindWithTag("gameControl");
        gameControl = (ControlBasics)gameControllerObject.GetComponent(typeof(ControlBasics));
        ControlBasics.touchingScreen = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Later button checks depend on this flag. Clearing it after each handled release
            // stops one press from also triggering a second button in the same frame.
            ControlBasics.touchingScreen = true;
        }

        if(ControlBasics.touchingScreen && extremeMode.enabled && Input.GetMouseButtonUp(0) && extremeMode.HitTest(Input.mousePosition))
        {   
            ControlBasics.PlaySound(audioClick);
            ControlBasics.touchingScreen = false;
            gameControl.LoadLevel("levelselectionextreme");
        }

        if (ControlBasics.touchingScreen && classicMode.enabled && Input.GetMouseButtonUp(0) && classicMode.HitTest(Input.mousePosition))
        {
            ControlBasics.PlaySound(audioClick);
            ControlBasics.touchingScreen = false;

            // Classic goes through LoadLevelSelect instead of a scene name.
            gameControl.LoadLevelSelect();
        }
        
        if(ControlBasics.touchingScreen && shopMode.enabled && Input.GetMouseButtonUp(0) && shopMode.HitTest(Input.mousePosition))
        {   
            ControlBasics.PlaySound(audioClick);
            ControlBasics.touchingScreen = false;

            gameControl.LoadLevel("item_shop");
        }
    }
}
