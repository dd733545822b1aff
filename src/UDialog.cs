using UnityEngine;

namespace WelsaNo
{
    /// <summary>
    /// Base of the dialogs: Close removes the dialog.
    /// </summary>
    public class UDialog : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
