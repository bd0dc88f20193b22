/*
 * Moves a Seeker-driven agent along an A* path toward a target transform or a set position. Awake
 * caches the components and hooks OnPathComplete to the seeker's path callback. SearchPath asks
 * the seeker for a path from the feet position to targetPos. OnPathComplete claims the returned
 * ABPath, shifts its waypoints by half of mOffset and resets the waypoint index. Each Update calls
 * CalculateVelocity, which advances currentWaypointIndex past nearby waypoints on the XZ plane,
 * and hands the velocity to the first movement component found; reaching the final waypoint sets
 * targetReached and calls OnTargetReached once per path.
 */
using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Pathfinding;

	[RequireComponent (typeof(Seeker))]
	public class AIPath2 : MonoBehaviour {
		/// <summary>
		/// Invoked with this component after each Update move while the target is not yet reached.
		/// </summary>
		public AICallback OnMoveCallback;
		/// <summary>
		/// Minimum seconds between path requests, also used as the delay in RepeatTrySearchPath and
		/// WaitForRepath.
		/// </summary>
		public float repathRate = 0.5F;
		public Transform target;

		/// <summary>
		/// Half of this vector is added to every waypoint except the last when a path arrives.
		/// </summary>
		public Vector3 mOffset = Vector3.zero;//加上一个偏移量

		public Vector3 _targetPos = Vector3.zero;
		/// <summary>
		/// While target is set, each read copies target.position into _targetPos, so a value
		/// written through the setter is replaced on the next read until target is cleared.
		/// </summary>
		public Vector3 targetPos {
		get {
			if (target != null) {
				_targetPos = target.position;
			}
				return _targetPos;
			}
			set {
				_targetPos = value;
			}
		}
		public IgnoreDirection ignoreDirection = IgnoreDirection.None;
		/// <summary>
		/// Per-axis mask multiplied into movement directions; Start sets it from ignoreDirection,
		/// e.g. Y gives (1,0,1) so height differences are dropped.
		/// </summary>
		protected Vector3 ignoreVector = Vector3.one;

		public bool canSearch = true;
		public bool canMove = true;

		public float speed = 3;
		public float turningSpeed = 5;
		public float slowdownDistance = 0.6F;
		/// <summary>
		/// Horizontal radius within which a waypoint counts as passed; compared squared against
		/// XZSqrMagnitude.
		/// </summary>
		public float pickNextWaypointDist = 20;
		public float forwardLook = 1;

		public float _endReachedDistance = 20F;
		public float endReachedDistance {
		get{
			return _endReachedDistance;
			}
			set{
				// Keeps the cached copy in step, so MyAIPath can restore this value after it
				// changes _endReachedDistance directly.
				cachendReachedDistance=value;
				_endReachedDistance = value;
			}
		}
		public bool closestOnPathCheck = true;
		protected float minMoveScale = 0.05F;

		protected Seeker seeker;
		protected Transform tr;

		/// <summary>
		/// A large negative start makes the first repath-interval check pass at once.
		/// </summary>
		private float lastRepath = -9999;
public Pathfinding.Path path;

		protected CharacterController controller;
		protected NavmeshController navController;
		protected RVOController rvoController;
		protected Rigidbody rigid;

		protected int currentWaypointIndex = 0;
		protected bool targetReached = false;
		protected Vector3 targetPoint;
		protected Vector3 targetDirection;
		public bool TargetReached {
			get {
				return targetReached;
			}
			set {
				targetReached = value;
			}
		}
		public float cachendReachedDistance = 20F;

			
		/// <summary>
		/// Cleared by SearchPath and set again by OnPathComplete, so TrySearchPath waits while a
		/// request is outstanding.
		/// </summary>
		protected bool canSearchAgain = true;

		protected virtual void Awake () {
			seeker = GetComponent<Seeker>();
			// Paths started by SearchPath come back through this callback.
			seeker.pathCallback+=OnPathComplete;

			tr = transform;
			controller = GetComponent <CharacterController>();
			navController = GetComponent<NavmeshController>();
			rvoController = GetComponent<RVOController>();
			rigid = rigidbody;
			// Serialized inspector values are in place by Awake, so the cache starts with the
			// configured distance.
			cachendReachedDistance = _endReachedDistance;
		}
		private bool startHasRun = false;
		protected virtual void Start () {
			startHasRun = true;

			// Start calls OnEnable itself; startHasRun records that this has happened.
			OnEnable ();

			switch (ignoreDirection) { // 记录方向向量
			case IgnoreDirection.None:
				ignoreVector = Vector3.one;
				break;
			case IgnoreDirection.X:
				ignoreVector = new Vector3 (0, 1, 1);
				break;
			case IgnoreDirection.Y:
				ignoreVector = new Vector3 (1, 0, 1);
				break;
			case IgnoreDirection.Z:
				ignoreVector = new Vector3 (1, 1, 0);
				break;
			}
		}

		protected virtual void OnEnable () {
		}
	
		/// <summary>
		/// Calls TrySearchPath every repathRate seconds until coroutines are stopped, which
		/// OnDisable and OnDestroy both do.
		/// </summary>
		public IEnumerator RepeatTrySearchPath () {
		
			while (true) {
				TrySearchPath();
				yield return new WaitForSeconds(repathRate);
			}
		}
	
		/// <summary>
		/// When the interval, canSearchAgain or canSearch blocks the request, WaitForRepath retries
		/// after the remaining interval.
		/// </summary>
		public void TrySearchPath () {
			if (Time.time - lastRepath >= repathRate && canSearchAgain && canSearch) {
			} else {
				StartCoroutine(WaitForRepath());
			}
		}

		private bool waitingForRepath = false;
	
		/// <summary>
		/// Waits out what is left of the repath interval, then retries; the waitingForRepath flag
		/// drops overlapping calls. Example: repathRate 0.5 with the last repath 0.2 s ago gives a
		/// 0.3 s wait.
		/// </summary>
		protected IEnumerator WaitForRepath () {
			if (waitingForRepath) {
				//You should only call this once per frame
				yield break;
			}
		
			waitingForRepath = true;
		
			yield return new WaitForSeconds(repathRate - (Time.time - lastRepath));
		
			waitingForRepath = false;
		
			TrySearchPath();
		}
	
		/// <summary>
		/// Stamps lastRepath and blocks further searches until the seeker delivers the result to
		/// OnPathComplete.
		/// </summary>
		public virtual void SearchPath () {
			lastRepath = Time.time;
			canSearchAgain = false;



			seeker.StartPath (GetFeetPosition(), targetPos);
		}

		/// <summary>
		/// Draws the path as red debug lines, only when running in the Windows or macOS editor.
		/// </summary>
		private void drawLine(Pathfinding.Path p){
			
			if (Application.platform != RuntimePlatform.WindowsEditor
			    && Application.platform != RuntimePlatform.OSXEditor) {
				return;
			}
			if (p == null || p.vectorPath == null) {
				return;
			}
			for (int i = 1; i < p.vectorPath.Count; i++) {
				Debug.DrawLine(p.vectorPath[i-1], p.vectorPath[i], Color.red);
			}
		}

		public virtual void OnTargetReached () {
		}
	
		/// <summary>
		/// Stops coroutines and releases the claim taken on the current path in OnPathComplete.
		/// </summary>
		public void OnDestroy () {
			StopAllCoroutines();
		
			if (path != null) path.Release (this);
			path= null;
		}
	
		public void OnDisable () {
			StopAllCoroutines();
		
			if (path != null) path.Release (this);
			path= null;
		}
	
		/// <summary>
		/// Non-ABPath results are stored as null and logged; otherwise the path is claimed and
		/// following restarts from the first waypoint.
		/// </summary>
		public virtual void OnPathComplete (Pathfinding.Path _p) {
			ABPath p = _p as ABPath;

			if (p == null) { path = p; Debug.LogError ("This function only handles ABPaths, do not use special path types"); return; }
		
			p.Claim (this);
			path= p;
			// Stops before the last index, so the endpoint stays where the pathfinder put it.
			for(int a=0;a<path.vectorPath.Count-1;a++){
				path.vectorPath[a] = path.vectorPath[a] + mOffset*0.5f;
			}
			currentWaypointIndex = 0;
			targetReached = false;
			canSearchAgain = true;
			// Walks from the path's start point toward the feet position in unit steps, calling
			// CalculateVelocity at each so currentWaypointIndex skips waypoints near the agent.
			// Steps are dist / pickNextWaypointDist truncated, so a 50-unit gap with the default
			// 20 takes two steps.
			if (closestOnPathCheck) {
				Vector3 p1 = p.startPoint;
				Vector3 p2 = GetFeetPosition ();
				float dist = Vector3.Distance (p1,p2);
				Vector3 dir = p2-p1;
				dir /= dist;
				int steps = (int)(dist/pickNextWaypointDist);
				for (int i = 0; i < steps; i++) {
					CalculateVelocity (p1);
					p1 += dir;
				}
			}
		}

		/// <summary>
		/// Lowers the transform position by half the RVO or CharacterController height, checking
		/// RVO first; with neither it is the plain position, and zero before Awake sets tr.
		/// </summary>
		public virtual Vector3 GetFeetPosition () {
			if (tr == null) {
				return Vector3.zero;
			} else if (rvoController != null) {
				return tr.position - Vector3.up*rvoController.height*0.5F;
			} else if (controller != null) {
				return tr.position - Vector3.up*controller.height*0.5F;
			}
		
			return tr.position;
		}
		
		public virtual void Update () {
			if (canMove) {
				// A path with fewer than two waypoints counts as already arrived.
				if (path != null && path.vectorPath !=null && path.vectorPath.Count < 2 && !targetReached) {
					targetReached = true;
					OnTargetReached ();
				}
				Vector3 dirToMove = CalculateVelocity(GetFeetPosition());
				if(targetDirection != Vector3.zero) {
				}
				
				// Only the first mover present is used, in the order RVO, navmesh,
				// CharacterController, Rigidbody as a force, then a world-space translate scaled
				// by deltaTime.
				if (rvoController != null) {
					rvoController.Move (dirToMove);
				} else if (navController != null) {
					navController.SimpleMove (GetFeetPosition(), dirToMove);
				} else if (controller != null) {
					controller.SimpleMove (dirToMove);
				} else if (rigid != null) {
					rigid.AddForce(dirToMove);
				} else {
					transform.Translate (dirToMove * Time.deltaTime, Space.World);
				}

				if(!targetReached)
					if(OnMoveCallback!=null)
						OnMoveCallback(this);
			}
			
		}
		
		/// <summary>
		/// Squared horizontal distance ignoring y; e.g. (0,5,0) to (3,0,4) gives 25.
		/// </summary>
		protected float XZSqrMagnitude (Vector3 a, Vector3 b) {
			float dx = b.x-a.x;
			float dz = b.z-a.z;
			return dx*dx + dz*dz;
		}
	public bool isShowTrace = true;
		private Vector3 oldPos = Vector3.zero;
	
	/// <summary>
	/// Returns the velocity toward the current waypoint and advances currentWaypointIndex; any
	/// exception is logged and yields zero.
	/// </summary>
	protected Vector3 CalculateVelocity (Vector3 currentPosition) {

		try{
			if (tr == null) {
				return Vector3.zero;
			}

			if (path == null || path.vectorPath == null || path.vectorPath.Count == 0) {
				return Vector3.zero;
			}

			List<Vector3> vPath = path.vectorPath;
			
			if (vPath.Count == 1) {
				// A one-point path gets the current position prepended, so index 1 exists and has
				// a previous waypoint.
				vPath.Insert(0, currentPosition);
			}
			
			// Clamps the index into [1, Count-1] because the waypoint at index-1 is read below.
			if (currentWaypointIndex >= vPath.Count) { currentWaypointIndex = vPath.Count - 1; }
			
			if (currentWaypointIndex <= 1) currentWaypointIndex = 1;

			// Moves ahead while the current waypoint is within pickNextWaypointDist horizontally,
			// never past the last index.
			while (true) {
				if (currentWaypointIndex < vPath.Count -1) {
					float _tmpD = XZSqrMagnitude(vPath[currentWaypointIndex],currentPosition);
					
					if (_tmpD < pickNextWaypointDist*pickNextWaypointDist) {
						currentWaypointIndex++;
					} else {
						break;
					}
				} else {
					break;
				}
			}
			
			//Direction to next waypoint
			Vector3 dir = vPath[currentWaypointIndex] - vPath[currentWaypointIndex-1];
			Vector3 targetPoint = this.CalculateTargetPoint2 (vPath[currentWaypointIndex] );
			dir = targetPoint - currentPosition;
			// Masked axes add nothing to the distance or the direction.
			dir = new Vector3(dir.x*ignoreVector.x, dir.y*ignoreVector.y, dir.z*ignoreVector.z);

			var dist = dir.magnitude;
			var slowdown = Mathf.Clamp01(dist / slowdownDistance);
			
			targetDirection = dir;
			this.targetPoint = targetPoint;
			
			// Arrival is checked only at the last waypoint, using the masked distance against
			// endReachedDistance.
			if (currentWaypointIndex == vPath.Count-1) {
				if (dist <= endReachedDistance) {
					//Note that TargetReached might have already been called (the OnTargetReached function will only be called once per path)
					if (!targetReached) {
						targetReached = true;
						OnTargetReached();
					}
					return Vector3.zero;
				}
			}
			
			Vector3 forward = tr.forward;
			var dot = Vector3.Dot (dir.normalized, forward);

			var targetSpeed = speed * Mathf.Max(dot, minMoveScale) * slowdown;
			
			if(Time.deltaTime > 0.0f){
				targetSpeed = Mathf.Clamp(targetSpeed, 0, (dist / Time.deltaTime));
			}
			if(dir.magnitude > 1){
				dir = dir.normalized;
			}
			// Returns the unit direction scaled by speed, so the agent moves at constant speed
			// until arrival, and zero when dir is zero.
			return dir.normalized * speed;

		} catch(System.Exception e){
			Debug.LogError(e.ToString());
			return Vector3.zero;
		}
		
	}
	
		
	/// <summary>
	/// Slerps toward dir by turningSpeed times fixedDeltaTime, then keeps only the yaw so the agent
	/// stays upright.
	/// </summary>
	protected virtual void RotateTowards (Vector3 dir) {
		Quaternion rot = tr.rotation;
		Quaternion toTarget = Quaternion.LookRotation (dir);
		
		rot = Quaternion.Slerp(rot, toTarget, turningSpeed * Time.fixedDeltaTime);
		Vector3 euler = rot.eulerAngles;
		euler.z = 0;
		euler.x = 0;
		rot = Quaternion.Euler (euler);
		tr.rotation = rot;
	}

	/// <summary>
	/// Takes the clamped nearest-point factor of p on a-b (flattened to p's height) and moves
	/// further along by a look-ahead that shrinks as p strays, kept within the second half of the
	/// segment. Example: a=(0,0,0), b=(10,0,0), p=(2,0,1), forwardLook 1: factor 0.2, distance 1,
	/// lookAhead 0.5, offset 0.25 clamped to 0.5, giving (5,0,0).
	/// </summary>
	protected Vector3 CalculateTargetPoint (Vector3 p, Vector3 a, Vector3 b) {
			a.y = p.y;
			b.y = p.y;
			
			float magn = (a-b).magnitude;
			if (magn == 0) {
				return a;
			}
			
			var closest = Mathfx.Clamp01 (Mathfx.NearestPointFactor (a, b, p));
			var point = (b-a)*closest + a;
			
			var distance = (point-p).magnitude;
			
			var lookAhead = Mathf.Clamp (forwardLook - distance, 0.5F, forwardLook);
			
			var offset = lookAhead / magn;
			offset = Mathf.Clamp (offset + closest, 0.5F, 1.0F);
			
			return (b-a)*offset + a;
	}
	/// <summary>
	/// Uses the waypoint itself as the target point.
	/// </summary>
	private Vector3 CalculateTargetPoint2 (Vector3 b) {
		return b;
	}
	public enum IgnoreDirection {None=0,X,Y,Z}
	}
