/*
 * Moves the player, attacks and jumps from keyboard keys or from the button flags, and uses
 * potions from the number keys. Update records presses and releases into the flags and handles
 * potions. FixedUpdate applies movement, attack and jump, and floor collisions re-enable jumping.
 * The flags use 0 for idle, 1 for pressed and 2 for released; a release turns the animation off
 * and resets the flag to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private Animator anim;

    bool isIntheAir = false;
    bool canJump = false;

    // 运动
    public float moveSpeed = 1f;

    //跳跃
    public float jumpForce = 150f;
    private Rigidbody2D rig;
    private SpriteRenderer spriteRenderer;

    //左右朝向
    private bool isAimingRight = true;

    private int isMoveLeft = 0;
    private int isMoveRight = 0;
    private int isAttack = 0;
    private int isJump = 0;

    /// <summary>
    /// Takes 0, 1 or 2 as above; any other value is ignored by Move.
    /// </summary>
    public void setMoveRight(int set)
    {
        this.isMoveRight = set;
    }

    public void setMoveLeft(int set)
    {
        this.isMoveLeft = set;
    }

    public void setAttack(int set)
    {
        this.isAttack = set;
    }

    public void setJump(int set)
    {
        this.isJump = set;
    }
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        isIntheAir = false;
    }

    public void OnHurtFinished()
    {
        anim.SetBool("HurtDone", true);
    }
    void Move()
    {
        if (Input.GetKey(KeyCode.LeftArrow) || isMoveLeft == 1)
        {
            if (isAimingRight)
            {
                // Flipping localScale.x mirrors the sprite, and isAimingRight limits this to one
                // write per turn.
                transform.localScale = new Vector3(-1, 1, 1);
                isAimingRight = false;
            }
            anim.SetBool("Walk", true);
            // Uses fixedDeltaTime because Move runs from FixedUpdate: moveSpeed 1 with a 0.02 s
            // step moves 0.02 units per step.
            transform.Translate(new Vector3(-moveSpeed * Time.fixedDeltaTime, 0, 0));
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || isMoveLeft == 2)
        {
            anim.SetBool("Walk", false);
            isMoveLeft = 0;
        }
        if (Input.GetKey(KeyCode.RightArrow) || isMoveRight == 1)
        {
            if (!isAimingRight)
            {
                transform.localScale = new Vector3(1, 1, 1);
                isAimingRight = true;
            }
            anim.SetBool("Walk", true);
            transform.Translate(new Vector3(moveSpeed * Time.fixedDeltaTime, 0, 0));
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow) || isMoveRight == 2)
        {
            anim.SetBool("Walk", false);
            isMoveRight = 0;
        }
    }

    void Attack()
    {
        if (Input.GetKey(KeyCode.A) || isAttack == 1)
        {
            // Attack stays on while the key or flag is held and turns off only on release.
            anim.SetBool("Attack", true);
        }
        else if (Input.GetKeyUp(KeyCode.A) || isAttack == 2)
        {
            anim.SetBool("Attack", false);
            isAttack = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.CompareTag("Floor"))
        {
            // Only objects tagged Floor restore the jump, so one jump is allowed per landing.
            canJump = true;
            isIntheAir = false;
            anim.SetBool("IntheAir", false);
        }
    }

    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) || isJump == 1)
        {
            if (canJump)
            {
                anim.SetTrigger("Jump");
                rig.AddForce(new Vector3(0, jumpForce, 0));

                canJump = false;

            }
            // The jump request is consumed even when canJump is false, so a press in the air isn't
            // kept for the landing.
            isJump = 0;
        }

    }
    void UsePotion()
    {
        // Potion keys are checked from Update, since GetKeyDown is true only during the frame of
        // the press.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ItemManager.Instance.OnCountChanged(true);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            ItemManager.Instance.OnCountChanged(false);
        }
    }
    void OntheAir()
    {
        isIntheAir = true;
        anim.SetBool("IntheAir", true);
    }

    // Update is called once per frame
    void Update()
    {
        UsePotion();
        // Key edges are also kept in the button flags here, because a frame without a physics
        // step would miss them in FixedUpdate.
        if (Input.GetKeyDown(KeyCode.Space)) { isJump = 1; }
        if (Input.GetKeyUp(KeyCode.LeftArrow)) { isMoveLeft = 2; }
        if (Input.GetKeyUp(KeyCode.RightArrow)) { isMoveRight = 2; }
        if (Input.GetKeyUp(KeyCode.A)) { isAttack = 2; }
    }



    // fixedupdate中执行物理操作
    void FixedUpdate()
    {
        // 移动判断
        Move();

        // 攻击判断
        Attack();

        // 跳跃判断
        Jump();
    }
}
