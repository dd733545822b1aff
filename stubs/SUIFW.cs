// Stand-in for SUIFW, a UI-form framework: BaseUIForm with its UI type and button registration,
// the form enums, and UnityHelper.FindTheChildNode. Written from the scripts' calls; not SUIFW's
// code.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SUIFW
{
    public enum UIFormType { Normal }

    public enum UIFormShowMode { Normal }

    public enum UIFormLucenyType { Lucency }

    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucency;
    }

    public class BaseUIForm : MonoBehaviour
    {
        UIType m_currentUIType = new UIType();

        public UIType CurrentUIType { get { return m_currentUIType; } set { m_currentUIType = value; } }

        /// <summary>Calls the handler with the named child when that child's Button is clicked.</summary>
        protected void RigisterButtonObjectEvent(string buttonName, UnityAction<GameObject> delHandle)
        {
            Transform child = UnityHelper.FindTheChildNode(gameObject, buttonName);
            child.GetComponent<Button>().onClick.AddListener(() => delHandle(child.gameObject));
        }
    }

    public static class UnityHelper
    {
        /// <summary>The first object of that name anywhere below the parent, or null.</summary>
        public static Transform FindTheChildNode(GameObject goParent, string childName)
        {
            foreach (Transform child in goParent.transform)
            {
                if (child.name == childName) return child;
                Transform found = FindTheChildNode(child.gameObject, childName);
                if (found != null) return found;
            }
            return null;
        }
    }
}
