using System;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Native dialogs. The Java side shows the dialog and answers by sending the index of the
    /// pressed button to the dialog's object.
    /// </summary>
    public static class MobileNativeUI
    {
        const string JavaClass = "nativeui.NativeDialog";

        /// <summary>
        /// Only Android has the native dialog; elsewhere nothing opens and null is returned.
        /// </summary>
        public static NativeDialog ShowTwoButtonAlert(string title, string message, string yesButton, string noButton)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }
            NativeDialog dialog = new GameObject("NativeDialog").AddComponent<NativeDialog>();
            AndroidUtil.CallJavaStaticMethod(JavaClass, "ShowTwoButtonAlert", dialog.gameObject.name, title, message, yesButton, noButton);
            return dialog;
        }
    }

    public class NativeDialog : MonoBehaviour
    {
        /// <summary>
        /// Raised with the pressed button: 0 for yes, 1 for no.
        /// </summary>
        public event Action<int> OnComplete;

        /// <summary>
        /// Called by the Java side; the dialog object goes once it has answered.
        /// </summary>
        public void OnButtonClicked(string button)
        {
            if (OnComplete != null)
            {
                OnComplete(Convert.ToInt32(button));
            }
            Destroy(gameObject);
        }
    }
}
