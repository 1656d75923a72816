using UnityEngine;

/// <summary>
/// One player's body. A tap on the player (TouchRaycastManager), its number key (1 to 8) or
/// Space jumps it by setting the Rigidbody's velocity upward; gravity brings it back and it lands
/// at the height it was spawned at. A wave that touches it kills it, unless a revive or a super
/// boost protects it until the wave ends (ReviveDone).
/// </summary>
public class PlayerController : MonoBehaviour {

	static readonly KeyCode[] jumpKeys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8 };

	public float jumpSpeed = 25f;
	public int playerNum;
	public bool dead = false;
	public bool grounded = true;
	public bool waveProtection = false;

	private Vector3 startPos;
	private float groundY;
	private bool jumpCut;
	private Rigidbody rb;
	private PlayerIdentifier pID;

	public void Init(int num) {
		playerNum = num;
		rb = GetComponent<Rigidbody>();
		pID = GetComponent<PlayerIdentifier>();
		pID.myPlayerController = this;
		startPos = transform.position;
		groundY = startPos.y;
		Land();
	}

	void Update() {
		bool pressed = Input.GetKeyDown(jumpKeys[playerNum]) || Input.GetKeyDown(KeyCode.Space) || TouchRaycastManager.tapped[playerNum];
		bool held = Input.GetKey(jumpKeys[playerNum]) || Input.GetKey(KeyCode.Space) || TouchRaycastManager.isTouching[playerNum];

		if(dead) {
			// A fallen player's taps go to the weather instead.
			if(pressed && Control.Instance.mode == Control.State.gameplay) EnvironmentManager.Instance.DeadUserInteraction(playerNum);
			return;
		}
		if(pressed) Jump();

		// Advanced jumping: letting go while still rising halves the climb, so a held jump goes higher.
		if(!held && !grounded && !jumpCut && rb.velocity.y > 0 && OptionsManager.advancedJumpMode) {
			jumpCut = true;
			rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.5f, rb.velocity.z);
		}
	}

	public void Jump() {
		if(dead || !grounded) return;
		grounded = false;
		jumpCut = false;
		rb.useGravity = true;
		rb.velocity = new Vector3(0, jumpSpeed, 0);
		// The jump is the one action every class has: for a skills class it counts as the class's action.
		if(CharacterClassData.characterClasses[pID.avt[0]].type == CharacterClassDataSet.CharacterClassType.skills) StatisticsManager.statsObject.classActions[pID.avt[0]]++;
		if(InGameBubbleManager.Instance != null) InGameBubbleManager.Instance.PlayerAction(InGameBubbleManager.ActionType.jump, playerNum);
	}

	void FixedUpdate() {
		if(dead) {
			// The thrown body stops once it has fallen well out of view.
			if(transform.position.y < groundY - 20f) rb.isKinematic = true;
			return;
		}
		if(!grounded && rb.velocity.y <= 0 && transform.position.y <= groundY) {
			Land();
			if(InGameBubbleManager.Instance != null) InGameBubbleManager.Instance.PlayerAction(InGameBubbleManager.ActionType.land, playerNum);
		}
	}

	void Land() {
		grounded = true;
		rb.useGravity = false;
		rb.velocity = Vector3.zero;
		transform.position = new Vector3(transform.position.x, groundY, transform.position.z);
	}

	void OnTriggerEnter(Collider col) {
		HitBy(col);
	}

	void OnCollisionEnter(Collision col) {
		HitBy(col.collider);
	}

	/// <summary>
	/// Props inside a wave are collected by the props themselves; anything else belonging to a
	/// wave is deadly.
	/// </summary>
	void HitBy(Collider col) {
		if(dead || waveProtection) return;
		if(col.GetComponentInParent<ObjectsClass>() != null) return;
		if(col.GetComponentInParent<WaveMovement>() == null) return;
		KillPlayer();
	}

	/// <summary>
	/// The body is thrown along with the wave and the slot leaves the run.
	/// </summary>
	public void KillPlayer() {
		if(dead) return;
		dead = true;
		grounded = false;
		rb.useGravity = true;
		rb.velocity = new Vector3(GRND.Range(15f, 30f), GRND.Range(15f, 25f), GRND.Range(-5f, 5f));
		Control.Instance.RemovePlayer(pID);
	}

	/// <summary>
	/// -1 removes every player; a slot number removes that slot's player (a continue respawns it).
	/// </summary>
	public void DeletePlayers(int num) {
		if(num == -1 || num == playerNum) Destroy(gameObject);
	}

	/// <summary>
	/// Every player starts a run standing alive on its spot, also one thrown in the last round.
	/// </summary>
	public void EarlyStartGame() {
		dead = false;
		rb.isKinematic = false;
		transform.position = startPos;
		Land();
	}

	public void StartGame() {
		Control.Instance.AddPlayer(playerNum);
	}

	public void ReviveStart() {
		waveProtection = true;
	}

	public void SuperBoost() {
		waveProtection = true;
	}

	public void ReviveDone() {
		waveProtection = false;
	}

	/// <summary>
	/// The players hop as the chicken superpower begins.
	/// </summary>
	public void ChickenSuperpowerStart() {
		Jump();
	}
}
