/*
 * Base for player modules. Every hook here, from OnPlayerInit and OnPlayerDied to OnSwitchedFPS,
 * OnSwitchedTPS and the visibility callbacks, is an empty virtual, so subclasses override only
 * what they need.
 */
using UnityEngine;

namespace PlayerControl
{
    public class PlayerModule : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }

        public virtual void OnPlayerInit()
        {

        }

        public virtual void OnSwitchedFPS()
        {

        }

        public virtual void OnSwitchedTPS()
        {

        }

        public virtual void OnPlayerDied()
        {

        }

        public virtual void OnVisible()
        { }

        public virtual void OnInvisible()
        { }
    }
}
