/*
 * Keeps one global mouse-lock flag whose setter hides and locks the cursor when true, and shows
 * and frees it when false.
 */
using UnityEngine;

public static class MouseLock
{
    static bool mouseLocked = false;
    public static bool MouseLocked
    { 
        get
        {
            return MouseLock.mouseLocked;
        }

        set
        {
            MouseLock.mouseLocked = value;
            Cursor.visible = !value;
            if (Cursor.visible == true) Cursor.lockState = CursorLockMode.None;
            else Cursor.lockState = CursorLockMode.Locked ;

        }
    }
  

}
