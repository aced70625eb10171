/*
 * Turns a built piece into a working elevator. It finds the piece's named children, puts an
 * Elevator on the platform child with the waypoint transforms, and adds rider, switch and trigger
 * components to the platform and to the switch children. Elevator moves the platform from point to
 * point and parks at each one by clearing m_canMove. ParentPlatform makes bodies that touch the
 * platform its children so they ride along, and blocks removing the piece while any are aboard.
 */
using UnityEngine;

namespace SimpleElevators.Functions
{
    public static class ElevatorSetups
    {
        public static void TwoSwitchElevator(GameObject gameObject)
        {
			Transform platform = Utils.FindChild(gameObject.transform, "platform", Utils.IterativeSearchType.DepthFirst);
            // An existing Elevator marks a platform that was already set up, so returning here
            // keeps a repeated call from stacking a second set of components.
            if (platform.gameObject.GetComponent<Elevator>()) return;
            
            Elevator elevator = platform.gameObject.AddComponent<Elevator>();
            // The platform starts parked, because Elevator.Update only moves it while m_canMove is
            // true.
            elevator.m_canMove = false;
            elevator.m_speed = Plugin._platformSpeed.Value;
            elevator.m_startPoint = 0;
            // Unity runs Start after this method returns, so Start sees this filled array. With
            // m_startPoint 0, the platform snaps to point_a.
            elevator.m_points = new Transform[2]
            {
				Utils.FindChild(gameObject.transform, "point_a", Utils.IterativeSearchType.DepthFirst),
				Utils.FindChild(gameObject.transform, "point_b", Utils.IterativeSearchType.DepthFirst)
            };
			
            platform.gameObject.AddComponent<ParentPlatform>();
            platform.gameObject.AddComponent<ElevatorSwitch>();
            platform.gameObject.AddComponent<TriggerPlatform>();

			Transform switchA = Utils.FindChild(gameObject.transform, "switch_a", Utils.IterativeSearchType.DepthFirst);
			Transform switchB = Utils.FindChild(gameObject.transform, "switch_b", Utils.IterativeSearchType.DepthFirst);
            switchA.gameObject.AddComponent<ElevatorSwitch>();
            switchB.gameObject.AddComponent<ElevatorSwitch>();
        }

        public static void SingleSwitchElevator(GameObject gameObject)
        {
			Transform platform = Utils.FindChild(gameObject.transform, "platform", Utils.IterativeSearchType.DepthFirst);
			if (platform.gameObject.GetComponent<Elevator>()) return;
			
			Elevator elevator = platform.gameObject.AddComponent<Elevator>();
            elevator.m_canMove = false;
            elevator.m_speed = Plugin._platformSpeed.Value;
            elevator.m_startPoint = 0;
            elevator.m_points = new Transform[2]
            {
				Utils.FindChild(gameObject.transform, "point_a", Utils.IterativeSearchType.DepthFirst),
				Utils.FindChild(gameObject.transform, "point_b", Utils.IterativeSearchType.DepthFirst)
            };
			
            platform.gameObject.AddComponent<ParentPlatform>();
            platform.gameObject.AddComponent<ElevatorSwitch>();
            platform.gameObject.AddComponent<TriggerPlatform>();

			Transform switchA = Utils.FindChild(gameObject.transform, "switch", Utils.IterativeSearchType.DepthFirst);
            switchA.gameObject.AddComponent<ElevatorSwitch>();
        }

        /// <summary>
        /// This is the same as TwoSwitchElevator but with three waypoints, so the platform also
        /// stops at point_b between the two ends.
        /// </summary>
        public static void TwoWayElevator(GameObject gameObject)
        {
			Transform platform = Utils.FindChild(gameObject.transform, "platform", Utils.IterativeSearchType.DepthFirst);
            if (platform.gameObject.GetComponent<Elevator>()) return;
            
            Elevator elevator = platform.gameObject.AddComponent<Elevator>();
            elevator.m_canMove = false;
            elevator.m_speed = Plugin._platformSpeed.Value;
            elevator.m_startPoint = 0;
            elevator.m_points = new Transform[3]
            {
				Utils.FindChild(gameObject.transform, "point_a", Utils.IterativeSearchType.DepthFirst),
				Utils.FindChild(gameObject.transform, "point_b", Utils.IterativeSearchType.DepthFirst),
				Utils.FindChild(gameObject.transform, "point_c", Utils.IterativeSearchType.DepthFirst)
            };

            platform.gameObject.AddComponent<ParentPlatform>();
            platform.gameObject.AddComponent<ElevatorSwitch>();
            platform.gameObject.AddComponent<TriggerPlatform>();

			Transform switchA = Utils.FindChild(gameObject.transform, "switch_a", Utils.IterativeSearchType.DepthFirst);
			Transform switchB = Utils.FindChild(gameObject.transform, "switch_b", Utils.IterativeSearchType.DepthFirst);
            switchA.gameObject.AddComponent<ElevatorSwitch>();
            switchB.gameObject.AddComponent<ElevatorSwitch>();
        }
    }

	/// <summary>
	/// m_points must hold at least one point, and m_startPoint must be a valid index into it before
	/// Start runs.
	/// </summary>
	public class Elevator : MonoBehaviour
	{
		public bool m_canMove = true;
		public float m_speed;
		public int m_startPoint;
		public Transform[] m_points;

		private int _targetPoint;
		private bool _reverse = false;

		private void Start()
		{
			base.transform.position = this.m_points[this.m_startPoint].position;
			this._targetPoint = this.m_startPoint;
		}

		private void Update()
		{
			// Arriving within 0.01 units of the target parks the platform and picks the next
			// target at once, so the check fails on later frames until the next arrival. With
			// three points the targets run 0, 1, 2, 1, 0, 1 and so on. The ends flip _reverse, and
			// middle points keep the current direction.
			if (Vector3.Distance(base.transform.position, this.m_points[this._targetPoint].position) < 0.01f)
			{
				this.m_canMove = false;

				if (_targetPoint == m_points.Length - 1)
				{
					_reverse = true;
					_targetPoint--;
					return;
				}
				if (_targetPoint == 0)
				{
					_reverse = false;
					_targetPoint++;
					return;
				}
				if (_reverse)
				{
					_targetPoint--;
				}
				else
				{
					_targetPoint++;
				}
			}

			if (m_canMove)
			{
				// m_speed is in units per second, scaled by the frame time. MoveTowards never
				// overshoots, so the platform lands on the point exactly.
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.m_points[this._targetPoint].position, this.m_speed * Time.deltaTime);
			}
		}
	}

    public class ParentPlatform : MonoBehaviour
	{
		private Piece m_piece;
		private int m_riders;

        private void Awake()
        {
            m_piece = base.GetComponentInParent<Piece>();
        }

		private void OnCollisionEnter(Collision other)
		{
			// Parenting the touching body carries it along as the platform moves. Its
			// interpolation stays off while it rides and is turned back on when it leaves.
			other.transform.SetParent(base.transform);
			other.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
			m_riders++;
			m_piece.m_canBeRemoved = false;
		}

		private void OnCollisionExit(Collision other)
		{
			other.transform.SetParent(null);
			other.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			// Each exit takes one rider off the count, and the piece becomes removable again only
			// when the count is back at zero.
			m_piece.m_canBeRemoved = --m_riders == 0;
		}
	}
}
