/*
 * Extends AIPath2 with a reachability check and a jump fallback. SearchPathWithJump enables
 * jumping and calls canReach, whose ABPath result OnPathCompleteForReach applies through the base
 * handler and sorts by whether its end lies within reachDistance of the goal. On arrival,
 * OnTargetReached stops the agent; if jumping is on and the goal is still farther than
 * endReachedDistance, doJump appends an extra waypoint once and resumes, and a second shortfall
 * restarts the search. Otherwise OnArrive fires.
 */
using UnityEngine;
using Pathfinding;

public class MyAIPath:AIPath2
{
	public bool canJump = false;
	public Transform midTarget;
	
	public AICallback OnCompletePath;
	public AICallback OnArrive;
	
	private bool isDoneJump = false;
	
	
	/// <summary>
	/// The onMove callback goes to the base OnMoveCallback, fired after each Update move.
	/// </summary>
	public void init(AICallback onCompletePath,AICallback onMove,AICallback onArrive)
	{
		OnCompletePath = onCompletePath;
		OnArrive = onArrive;
		OnMoveCallback = onMove;
	}
	
	protected override void Awake ()
	{
		cachendReachedDistance = endReachedDistance;
		base.Awake ();
	}
	public override Vector3 GetFeetPosition ()
	{
		return base.GetFeetPosition ();
	}
/// <summary>
/// Returns the waypoint after the current one, or targetPos when the path has none beyond it.
/// </summary>
public Vector3 GetSeekPosition ()
	{
		if (path != null && path.vectorPath != null && path.vectorPath.Count > currentWaypointIndex+1) {
			return path.vectorPath [currentWaypointIndex + 1];
		} else {
			return targetPos;
		}
	}
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}
	
	public override void OnPathComplete (Path _p)
	{
		try{
				base.OnPathComplete (_p);
				seeker.PostProcess (_p);
				// Stops further searches after each completed path.
				canSearch = false;
				if (OnCompletePath != null)
						OnCompletePath (_p);
		}catch(System.Exception e){
			Debug.LogWarning(e);
		}
	}
	
	public override void OnTargetReached ()
	{
		base.OnTargetReached ();
		
				canSearch = false;
				canMove = false;

				// Restores the distance that doJump lowers to 15.
				endReachedDistance = cachendReachedDistance;
				if (canJump) {
			
						Vector3 selfPos = transform.position;
						// Flattens the agent onto y = 0 before measuring the remaining gap.
						selfPos.y = 0;
						transform.position = selfPos;
			
						Vector3 dir2 = targetPos - GetFeetPosition ();
						dir2 = new Vector3 (dir2.x * ignoreVector.x, dir2.y * ignoreVector.y, dir2.z * ignoreVector.z);
				if (dir2.magnitude > endReachedDistance) {
							if (!isDoneJump) {
								doJump ();
								return;
						} else {
								// Defers the search with a zero-delay Invoke instead of calling it
								// from inside this callback.
								Invoke ("SearchPathWithJump", 0);
								return;
						}
				}
		}
		if (OnArrive != null)
			OnArrive (this);
	}

	public void doJump ()
	{
		try {
				Vector3 old = transform.position;
			
				_endReachedDistance = 15;
				isDoneJump = true;

				Vector3 dir2 = targetPos - GetFeetPosition ();
				float dist2 = dir2.magnitude;
				Vector3 _term = dir2.normalized * AstarPath.active.astarData.gridGraph.nodeSize * 20;
			_term = dir2;
				// Because _term equals dir2, jumpTo works out to targetPos; appended, it becomes
				// the new last waypoint that CalculateVelocity steers to.
				Vector3 jumpTo = GetFeetPosition () + _term;
				path.vectorPath.Add (jumpTo);
				TargetReached = false;
				canMove = true;
		} catch (System.Exception e) {
		Debug.LogWarning (e);
		}
	}
	
	protected override void RotateTowards (Vector3 dir)
	{
			base.RotateTowards (dir);
	}
	
	
	public override void SearchPath ()
	{
		canJump = false;
		base.SearchPath ();
	}
	
	/// <summary>
	/// Clears target so targetPos keeps the given value, then defers the jump-enabled search.
	/// </summary>
	public void SearchPathWithJump (Vector3 toPos)
	{
		target = null;
		targetPos = toPos;
		Invoke ("SearchPathWithJump", 0);
	}
	
	public void SearchPathWithJump ()
	{
		canJump = true;
		isDoneJump = false;
		// endReachedDistance doubles as the reach tolerance.
		canReach (targetPos, endReachedDistance, canArriveTarget, cannotArriveTarget);
	}
	
	void canArriveTarget (Path p)
	{
		// Clearing canJump makes the next arrival end without a jump attempt.
		canJump = false;
		OnPathComplete (p);
		canMove = true;
	}
	
	void cannotArriveTarget (Path p)
	{
		OnPathComplete (p);
		canMove = true;
	}
	
	protected override void  Start ()
	{
		base.Start ();
	}
	public override void Update ()
	{
		base.Update ();
	}
	
	private Vector3 endPos = Vector3.zero;
	private float reachDistance = 10;
	private OnPathDelegate canReachCallback, cannotReachCallback;
	public void canReach (Vector3 pos, float distance, OnPathDelegate canReachCallback, OnPathDelegate cannotReachCallback)
	{
		endPos = pos;
		// Distances under 0.001 fall back to 10.
		reachDistance = distance < 0.001f  ? 10: distance;
		this.canReachCallback = canReachCallback;
		this.cannotReachCallback = cannotReachCallback;

		// The ABPath is built with OnPathCompleteForReach as its callback.
		seeker.StartPath (ABPath.Construct (GetFeetPosition(), pos, OnPathCompleteForReach), null, -1);
	}
	
	public void canReach (Transform tr, float distance, OnPathDelegate canReachCallback, OnPathDelegate cannotReachCallback)
	{
		this.canReachCallback = canReachCallback;
		this.cannotReachCallback = cannotReachCallback;
		canReach (tr.position, distance, canReachCallback, cannotReachCallback);
	}
	
	void OnPathCompleteForReach (Path p)
	{
		lock (this) {
		try{
				base.OnPathComplete (p);
			
				// A missing or errored path, or one with no waypoints, counts as unreachable.
				if (path == null || path.error || path.vectorPath == null || path.vectorPath.Count == 0) {
						if (cannotReachCallback != null)
								cannotReachCallback (path);
				} else {
						int lastIndex = path.vectorPath.Count - 1;
						Vector3 dir = endPos - path.vectorPath[lastIndex];
						dir = new Vector3 (dir.x * ignoreVector.x, dir.y * ignoreVector.y, dir.z * ignoreVector.z);

						// Reachable when the path's end is within reachDistance of the goal on the
						// unmasked axes; e.g. an end 8 units short with reachDistance 10 passes.
						if (dir.magnitude <= reachDistance) {
								if (canReachCallback != null)
										canReachCallback (path);
						} else {
							if (cannotReachCallback != null)
								cannotReachCallback (path);
						}
				}
		} catch(System.Exception e){
			// Any failure during the check is reported as unreachable.
			if (cannotReachCallback != null)
				cannotReachCallback (path);
			Debug.LogError(e.ToString());
		}
		}
	}

} 
