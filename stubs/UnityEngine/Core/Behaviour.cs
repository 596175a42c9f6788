// Stand-in for UnityEngine.Behaviour (Unity engine, not available here): a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool EnabledField = true;

        public bool enabled
        {
            get { return EnabledField; }
            set
            {
                if (EnabledField == value)
                {
                    return;
                }
                EnabledField = value;
                SyncLifecycle();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return EnabledField && (object)gameObject != null && gameObject.activeInHierarchy; }
        }

        internal override bool ReceivesMessages { get { return EnabledField; } }
    }
}
