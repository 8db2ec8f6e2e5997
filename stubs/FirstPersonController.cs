// Stand-in for the Standard Assets' FirstPersonController: while enabled it moves the player along its
// heading by the move stick and turns it by the look pad.
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5f;

        void Update()
        {
            transform.Rotate(new Vector3(0f, CnInputManager.GetAxis("Mouse X"), 0f));
            Vector3 heading = transform.forward;
            heading.y = 0f;
            transform.position += heading.normalized * CnInputManager.GetAxis("Vertical") * m_WalkSpeed * Time.deltaTime;
        }
    }
}
