/*
 * Moves the player from a virtual joystick. Each unpaused frame, the offset of con_a's content
 * sets horizontal velocity and facing. Jump spends one of JumpStage jumps, and Land(true) from
 * Player_GroundCheck restores them. initialPlayer resets position, velocity and physics for a new
 * round, and callPinkiePie swaps the visible body and its animator. When JumpAbility is 1, the
 * last jump spawns an object.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public float moveSpeed = 1;
    public float JumpSpeed = 1;
    public int JumpStage = 2;// it can jump twice
    int JumpStageNow;

    bool onLand = true;
    public Controller_PlayerA con_a;
    float controller_radius;
    float controller_deadZone;
    RectTransform con_content;

    public GameObject PlayerBody;
    public GameObject PinkiePie;
    Animator PlayerAnim;

    public Transform startPosition;
    Transform PlayerTransform;
    Rigidbody2D rb;
    public int CharacterType;
    public bool pause;
    float defaultGravity;

    public int JumpAbility;
    [SerializeField]
    GameObject Root_JumpAbility;
    [SerializeField]
    GameObject[] JumpAbility_Obj;

    // Start is called before the first frame update
    void Start()
    {
        controller_radius = con_a.get_radius();
        // Stick offsets shorter than a tenth of the radius count as no input.
        controller_deadZone = controller_radius / 10;
        con_content = con_a.content;

        PlayerTransform = gameObject.transform;
        rb = gameObject.GetComponent<Rigidbody2D>();
        defaultGravity = rb.gravityScale;
        PlayerAnim = PlayerBody.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        moveCharacter(con_content.anchoredPosition);
    }

    public void initialPlayer() {
        gameObject.transform.position = startPosition.position;
        rb.velocity = new Vector2(0,0);
        Land(false);
        // Restores the gravity read in Start and a dynamic body, so changes made during a round do
        // not carry over.
        rb.gravityScale = defaultGravity;
        rb.bodyType = RigidbodyType2D.Dynamic;
        pause = false;
    }

    public void Land(bool is_onLand) {
        onLand = is_onLand;
        PlayerAnim.SetBool("onLand", is_onLand);
        if(is_onLand) {
            JumpStageNow = JumpStage;
        }
    } 
    public void moveCharacter(Vector2 dir) {
        if(pause)
            return;
        Vector3 velocity = rb.velocity; // stay old jump velocity when controller was drop
        if(dir.magnitude < controller_deadZone) {
            PlayerAnim.SetBool("Running", false); //stop running
            velocity.x = 0f;
            rb.velocity = velocity;
            return;
        }
        Vector3 playerScale = PlayerTransform.localScale; // Get Now Scale (Player localscale)
        if(dir.x > 0f) {
            playerScale.x = -1f; // Turn Right
            // Speed scales with how far the stick is pushed, so half the radius gives half of
            // moveSpeed. The sign of dir.x carries the direction, which is why both branches share
            // this formula.
            velocity.x = moveSpeed * (dir.x / controller_radius);
        } else {
            playerScale.x = 1f;// Turn Left
            velocity.x = moveSpeed * (dir.x / controller_radius);
        }
        PlayerAnim.SetFloat("MoveSpeed", Mathf.Abs(dir.x / controller_radius));
        PlayerAnim.SetBool("Running", true);
        PlayerTransform.localScale = playerScale;
        rb.velocity = velocity;
    }
    public void Jump() {
        if(pause)
            return;
        if(JumpStageNow <= 0)
            return;
        JumpStageNow--;
        // Also clears onLand; only a Land(true) call refills the jump count.
        Land(false);
        PlayerAnim.SetTrigger("Jump");
        Vector3 velocity = rb.velocity;

        // With JumpStage 2, the first jump leaves 1 and gets full JumpSpeed, and the second gets
        // 80%. With JumpStage 3, only the middle jump is full.
        if(JumpStageNow == 1) {
            velocity.y = JumpSpeed;
        }
        else
            velocity.y = JumpSpeed * 0.8f;
        Cast_JumpAbility(JumpStageNow);
        rb.velocity = velocity;
    }
    void Cast_JumpAbility(int JumpStageNow) {
        switch(JumpAbility) { // 0 = No Ability
            case 0:
                break;
            case 1: // Jump cast ice wall
                // Only the jump that uses the last remaining stage spawns the object, at
                // Root_JumpAbility's position and rotation.
                if(JumpStageNow == 0) {
                    Instantiate(JumpAbility_Obj[1], Root_JumpAbility.transform.position, Root_JumpAbility.transform.rotation);
                }
                break;
        }
    }

    void testMove() {
        bool isMoved = false;
        Vector3 playerScale = PlayerTransform.localScale;
        Vector3 velocity = rb.velocity;
        if(Input.GetKey(KeyCode.A)) {
            velocity.x = -moveSpeed;
            playerScale.x = 1f;
            isMoved = true;
        }
        if(Input.GetKey(KeyCode.D)) {
            velocity.x = moveSpeed;
            playerScale.x = -1f;
            isMoved = true;
        }

        if(isMoved) {
            PlayerAnim.SetFloat("MoveSpeed", 1f);
        } else {
            PlayerAnim.SetFloat("MoveSpeed", 0f);
        }

        PlayerTransform.localScale = playerScale;
        if(isMoved)
            PlayerAnim.SetBool("Running", true);
        else {
            velocity.x = 0;
            PlayerAnim.SetBool("Running", false);
        }
        rb.velocity = velocity;

        if(Input.GetKeyDown(KeyCode.Space)) {
            Jump();
        }
    }

    public void callPinkiePie() {
        PlayerBody.SetActive(false);
        PinkiePie.SetActive(true);
        CharacterType = 1;
        // Later animation calls go to Pinkie Pie's animator instead of PlayerBody's.
        PlayerAnim = PinkiePie.GetComponent<Animator>();
    }
}
