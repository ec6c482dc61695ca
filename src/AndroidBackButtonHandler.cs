/*
 * Shows a native two-button exit dialog with the configured texts each time Escape, the Android
 * back key, is released. If the first button is chosen, the app quits.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public class AndroidBackButtonHandler : MonoBehaviour
{
    [Header("Exit Confirmation Dialog")]
    public string title = "Exit Game";
    public string message = "Are you sure you want to exit?";
    public string yesButton = "Yes";
    public string noButton = "No";
 
    void Update()
    { 
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            var alert = AlneZo.MobileNativeUI.ShowTwoButtonAlert(title, message, yesButton, noButton);
 
            // When the alert is null, no handler is attached. Button 1 simply closes the dialog
            // without any action.
            if(alert!=null)
            alert.OnComplete += (int button) => 
               {
                   switch (button)
                   {
                       case 0:
                           Application.Quit();
                           break;
                       case 1:
                           break;
                   }
               };
 
        }
    }
}
