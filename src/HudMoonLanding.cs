using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Landing screen: keeps controller focus animation and returns to the main menu.
/// </summary>
public class HudMoonLanding : HudBase {
    // Private variables.
    private Global global;
    private GameObject selected;
    
    
    
    void Start() {
        base.Start();

        // Find variables.
        global = GameObject.Find("/Global").GetComponent<Global>();
        
        // Seeding selected avoids a click sound for the focus the scene starts with; its Selected flag is still set.
        selected = EventSystem.current.currentSelectedGameObject;
        if(selected != null && selected.GetComponent<Animator>() != null) {
            selected.GetComponent<Animator>().SetBool("Selected", true);
        }
    }
    
    
    
    void Update () {
        base.Update();

        // Play click sound only when the button is changed. Update animation button selected status.
		if(selected != EventSystem.current.currentSelectedGameObject) {
			// Reset selected status.
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", false);
			}
			
			// Set selected status.
			selected = EventSystem.current.currentSelectedGameObject;
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", true);
				selected.GetComponent<RectTransform>().SetAsLastSibling();
				global.AudioMgr.PlaySound("Click");
			}
		}
    }
    
    
    
    public void OnClickBack() {
        // Loads the main menu scene directly.
        global.LoadLevel("MainMenu");
    }
}
