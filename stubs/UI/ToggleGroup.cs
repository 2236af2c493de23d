// Stand-in for UnityEngine.UI.ToggleGroup (Unity UI): turning one member on turns the others off.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        // The active members; runtime state (not cloned).
        private List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        /// <summary>
        /// Unlike Unity, which throws an ArgumentException when the toggle passed in is not a
        /// member of the group, this stub has no such check and turns the other members off for any
        /// toggle.
        /// </summary>
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in Toggles.ToArray())
            {
                if (other == toggle)
                {
                    continue;
                }
                if (other == null)
                {
                    // Destroyed member.
                    Toggles.Remove(other);
                    continue;
                }
                other.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            Toggles.RemoveAll(t => t == null);
            return Toggles.Exists(t => t.isOn);
        }

        private List<Toggle> Toggles
        {
            get
            {
                if (m_Toggles == null)
                {
                    m_Toggles = new List<Toggle>();
                }
                return m_Toggles;
            }
        }
    }
}
