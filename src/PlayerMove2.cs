/*
 * Controls the fighter chosen under "P2Character" with the same per-frame order as PlayerMove:
 * shoot, turn and animate, floor and wall checks, horizontal speed, jump, and removal at Life 0.
 * Either a pad or the keyboard can drive it. Holding an arrow key switches movement to the
 * Horizontal2 axis, UpArrow also jumps, and E also fires. Its damage tag is "Bullet". "Finish" and
 * "Respawn" work as they do in PlayerMove, so whichever fighter reaches "Finish" first decides the
 * "Winner" index that GameOverScript reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerMove2 : MonoBehaviour
{

    public float Speed = 8f;
    public float JumpSpeed = 800f;


    public bool IsGrounded;
    public LayerMask FloorMask;
    public LayerMask WallMask;
    public GameObject Point1;
    public GameObject Point2;
    public GameObject Point3;
    public GameObject Point4;
    private Rigidbody2D Rigid;

    
    public GameObject Enemy;
  
    private bool WallDetect;

    public int Life = 3;
    public float FireRate;
    private bool LookRight;
    public GameObject Bullet;
    private int ChoosenCharacter;
    public List<GameObject> Skins;
    public List<GameObject> LifeCharacter;
    public List<GameObject> PrintLife;

    public Animator Anim;
    public Animator Anim1;
    public Animator Anim2;
    public Animator Anim3;
    public Animator Anim4;
    public Animator Anim5;
    public Animator Anim6;
    public Animator Anim7;

    bool DeadEnemy;
    // Start is called before the first frame update
    void Start()
    {

        Rigid = GetComponent<Rigidbody2D>();
        // Life is reset to 3 here, overriding any value set on the component.
        Life = 3;
        ChoosenCharacter = PlayerPrefs.GetInt("P2Character");
        Skins[ChoosenCharacter].SetActive(true);
        LifeCharacter[ChoosenCharacter].SetActive(true);


    }

    // Update is called once per frame
    void Update()
    {
        ShootSystem();
        DirDetect();
        
        IsGrounded = Physics2D.OverlapArea(Point2.transform.position, Point1.transform.position, FloorMask);
        WallDetect = Physics2D.OverlapArea(Point3.transform.position, Point4.transform.position, WallMask);

        if (!IsGrounded && !WallDetect)
        {


            // A held arrow key makes Horizontal2 drive movement for that frame; otherwise
            // Joy2_Horizontal does, and full tilt of 1 gives 8 units/s.
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow)) {
            
            
            Rigid.velocity = new Vector2(Speed * Input.GetAxis("Horizontal2"), Rigid.velocity.y);
            
            }
            else
            {

                Rigid.velocity = new Vector2(Speed * Input.GetAxis("Joy2_Horizontal"), Rigid.velocity.y);
            }



        }



        // This is a separate if rather than else-if, but the two conditions exclude each other, so
        // an airborne body touching a wall still keeps its physics velocity.
        if (IsGrounded)
        {

            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
            {


                Rigid.velocity = new Vector2(Speed * Input.GetAxis("Horizontal2"), Rigid.velocity.y);

            }
            else
            {

                Rigid.velocity = new Vector2(Speed * Input.GetAxis("Joy2_Horizontal"), Rigid.velocity.y);
            }

            // Jump comes from UpArrow or Joystick1Button0, only while grounded; the else-if allows
            // at most one JumpSpeed push per frame.
            if (Input.GetKeyDown(KeyCode.UpArrow) )
            {

                Rigid.AddForce(Vector2.up * JumpSpeed);

            }

            else if (Input.GetKeyDown(KeyCode.Joystick1Button0))
            {
                Rigid.AddForce(Vector2.up * JumpSpeed);
            }



        }


        if (Life <= 0)
        {

            Destroy(this.gameObject);
        }

    }


    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Finish")
        {

            PlayerPrefs.SetInt("Winner", ChoosenCharacter);
            SceneManager.LoadScene(3);

        }


        if (col.tag == "Bullet")
        {


            Life--;
            // From Life 3, successive hits show PrintLife[2], then [1], then [0].
            PrintLife[Life].SetActive(true);

        }

        if (col.tag == "Respawn")
        {

            // A Respawn trigger costs all remaining lives at once and shows PrintLife[0].
            Life = 0;
            PrintLife[Life].SetActive(true);
        }


    }
    private void ShootSystem()
    {

        FireRate += Time.deltaTime;
        // Same 0.2 s gate as PlayerMove; the timer keeps growing between presses.
        if (FireRate > 0.2f)
        {
            if (Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.E))
            {
                if (LookRight)
                {

                    FireRate = 0;
                    

                    // Bullets use rotation 0 when LookRight is true, even though DirDetect turns
                    // the body to 180 then, so they travel toward positive x.
                    var clone = Instantiate(Bullet, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                    // Unhit shots are removed after 2 s, which at the bullet scripts' speed of 12
                    // is 24 units.
                    Destroy(clone, 2f);



                }
                else
                {

                    FireRate = 0;


                    var clone = Instantiate(Bullet, transform.position, Quaternion.Euler(new Vector3(0,180,0)));

                    Destroy(clone, 2f);


                }
            }
        }


    }

    /// <summary>
    /// Facing is the reverse of PlayerMove: a positive Joy2_Horizontal sets LookRight and turns the
    /// body to 180 on Y. Only the pad axis is read, so arrow-key movement through Horizontal2
    /// neither turns the body nor sets Walk.
    /// </summary>
    void DirDetect()
    {

        if (Input.GetAxis("Joy2_Horizontal") > 0)
        {

            LookRight = true;
            transform.rotation = Quaternion.Euler(new Vector3(0,180, 0));

            Anim.SetBool("Walk", true);
            Anim1.SetBool("Walk", true);
            Anim2.SetBool("Walk", true);
            Anim3.SetBool("Walk", true);
            Anim4.SetBool("Walk", true);
            Anim5.SetBool("Walk", true);
            Anim6.SetBool("Walk", true);
            Anim7.SetBool("Walk", true);



        }
        else if (Input.GetAxis("Joy2_Horizontal") < 0)
        {
            LookRight = false;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            Anim.SetBool("Walk", true);
            Anim1.SetBool("Walk", true);
            Anim2.SetBool("Walk", true);
            Anim3.SetBool("Walk", true);
            Anim4.SetBool("Walk", true);
            Anim5.SetBool("Walk", true);
            Anim6.SetBool("Walk", true);
            Anim7.SetBool("Walk", true);
        }
        else
        {
            Anim.SetBool("Walk", false);
            Anim1.SetBool("Walk", false);
            Anim2.SetBool("Walk", false);
            Anim3.SetBool("Walk", false);
            Anim4.SetBool("Walk", false);
            Anim5.SetBool("Walk", false);
            Anim6.SetBool("Walk", false);
            Anim7.SetBool("Walk", false);
        }

    }

}
