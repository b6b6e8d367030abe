/*
 * Shows a vertical list of text items centred on screen and keeps the game frozen by forcing
 * timeScale to a tiny value every frame. CursorMove reads the vertical axis with auto-repeat and
 * the confirm keys. SelectMenuItem maps index 0 to resume by destroying the menu, 1 to restarting
 * the scene, and 2 to stopping the music and loading scene 0. SelectMenuItem and
 * CalculateMenuPosition are virtual, so subclasses can change the actions and the layout.
 */
using UnityEngine; 
using System.Collections.Generic;

public class MenuControllerScript : MonoBehaviour {

    public List<string> menuItems;
    public GUISkin menuSkin;

    public float menuItemWidth = 100f;
    public float menuItemHeight = 25f;
    public float menuItemVerticalStep = 15f;
    
    public int activeMenuElementNumber;
    protected float menuItemMoveTime = 0.2f;
    protected float menuItemMoveTimer = 0f;
    /// <summary>
    /// The coefficient is not zero, so deltaTime stays positive and the cursor timer can still
    /// advance.
    /// </summary>
    protected float stopTimeCoefficient = 0.000000001f;

	void Start () {
	
	}
    	
	void Update ()
    {
        Time.timeScale = stopTimeCoefficient;

        CursorMove();
	}

    /// <summary>
    /// Each action first restores timeScale to 1, since the menu has been holding time almost
    /// still.
    /// </summary>
    public virtual void SelectMenuItem()
    {
        if (activeMenuElementNumber == 0)
        {
            Time.timeScale = 1f;
            Destroy(this.gameObject);
        }

        if (activeMenuElementNumber == 1)
        {
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevel);
        }

        if (activeMenuElementNumber ==2)
        {
            Time.timeScale = 1f;
            GameObject musicController = GameObject.Find("_MusicController");
            if(musicController)
                musicController.GetComponent<MusicControllerScript>().StopAll();
            Application.LoadLevel(0);
        }

    }

    /// <summary>
    /// menuItemMoveTimer counts up while up is held and down while down is held, so its sign gives
    /// the direction; releasing the axis resets it.
    /// </summary>
    protected void CursorMove()
    {
        float vertical;
        
        vertical = Input.GetAxis("Vertical");
       
        if (vertical > 0f)
        {

            menuItemMoveTimer += Time.deltaTime;
        
            // deltaTime is scaled by timeScale, so the threshold is scaled by the same coefficient
            // and means about 0.2 real seconds of holding per step.
            if  (menuItemMoveTimer >=  menuItemMoveTime * stopTimeCoefficient)
            {
                menuItemMoveTimer = 0f;
                CursorMoveUp();
            }
        
        }

        if (vertical < 0f)
        {

            menuItemMoveTimer -= Time.deltaTime;
        
            if (menuItemMoveTimer <= -menuItemMoveTime * stopTimeCoefficient)
            {
                menuItemMoveTimer = 0f;
                CursorMoveDown();
            }
        }

        if (vertical == 0f)
        {
            menuItemMoveTimer = 0f;
        }

        if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return))
        {
            SelectMenuItem();
        }


    }

    /// <summary>
    /// Moving down past the last item wraps to the first; moving up past the first wraps to the
    /// last.
    /// </summary>
    void CursorMoveDown()
    {
        activeMenuElementNumber++;
        if (activeMenuElementNumber >= menuItems.Count)
        {
            activeMenuElementNumber = 0;
        }
    }

    void CursorMoveUp()
    {
        activeMenuElementNumber--;
        if (activeMenuElementNumber < 0)
        {
            activeMenuElementNumber = menuItems.Count - 1;
        }
    }  

    /// <summary>
    /// Centres the block vertically: with 3 items and a step of 15, the first item's top sits at
    /// half the screen height minus 22.5, and each following item is 15 lower.
    /// </summary>
    public virtual Rect CalculateMenuPosition (int itemNumber)
    {
        return new Rect(Screen.width / 2 - menuItemWidth/2, Screen.height / 2 - menuItemVerticalStep*menuItems.Count/2 + itemNumber * menuItemVerticalStep, menuItemWidth, menuItemHeight);
    }

    void OnGUI()
    {
        GUI.skin = menuSkin;

        for (int i = 0; i < menuItems.Count; i++ )
        {
            Rect menuItemPosition = CalculateMenuPosition(i);
            // The active item gets a "> " marker; the others get two spaces so the text stays
            // aligned.
            if (i == activeMenuElementNumber)
            {
                GUI.Label(menuItemPosition, "> " + menuItems[i]);
            }
            else
            {
                GUI.Label(menuItemPosition, "  " + menuItems[i]);
            }
        }
    }
}
