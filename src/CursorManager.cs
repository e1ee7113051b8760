/*
 * Chooses the mouse cursor every frame from the game state: a hand over an adept during the
 * ritual, a blade over an adept during the sacrifice, and the normal cursor otherwise.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour {

    public Texture2D normalCursor;
    public Texture2D handCursor;
    public Texture2D bladeCursor;
     
    void Start () {
        // A hotspot of Vector2.zero puts the click point at the texture's top-left corner.
        Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
    }

    void Update()
    {
        

        if(GameManager.instance.currentState == GameManager.GameState.InRitual)
        {
            // A 2D raycast with zero direction acts as a point query, returning the collider under
            // the mouse; it counts only if the object carries the Adept tag.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit && hit.collider.gameObject.CompareTag("Adept"))
            {
                Cursor.SetCursor(handCursor, Vector2.zero, CursorMode.Auto);
            } else
            {
                Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
            }
        }
        else if(GameManager.instance.currentState == GameManager.GameState.InRitual_Sacrifice)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit && hit.collider.gameObject.CompareTag("Adept"))
            {
                Cursor.SetCursor(bladeCursor, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
            }
        }
        else
        {
            Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
        }        
    }
}
