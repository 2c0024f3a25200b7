/*
 * Moves a cursor object with the mouse, scaled by xSens and ySens, publishes its position to
 * VRInputModule, and forwards trigger enters, exits and left clicks on the touched collider as
 * pointer events.
 */
using UnityEngine;


namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;
        public float ySens;

        private Collider currentCollider;

        void Update()
        {
            Vector3 position;
            position.x = Input.mousePosition.x * xSens;
            // Example: mouse y 200 with ySens 0.01 gives 2 - 1 = 1.
            position.y = Input.mousePosition.y * ySens - 1.0f;
            position.z = transform.position.z;
            transform.position = position;

            VRInputModule.cursorPosition = transform.position;

            // handle clicking
            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        // handle collisions
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            // Clears only when leaving the collider entered last, so an exit from an older overlap
            // keeps the newer target.
            if (currentCollider == other)
                currentCollider = null;
        }
    }
}
