// Stand-in for the CnControls joystick kit: the joystick only holds its settings.
using UnityEngine;

namespace CnControls {
	public class SimpleJoystick : MonoBehaviour {
		public bool MoveBase= true;
		public bool SnapsToFinger= true;
	}
}
