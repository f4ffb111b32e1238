/*
 * Controls the fighter chosen under "P1Character". Start shows that skin and its life display.
 * Each Update fires, turns and animates, tests the floor and wall boxes, sets horizontal speed
 * from Joy1_Horizontal, jumps, and removes the object once Life reaches 0. Trigger contacts drive
 * the rest: "Finish" saves the character index under "Winner" and loads scene 3, "Bullet2" costs
 * one life, and "Respawn" costs all of them. PlayerPrefs carries the character index in from the
 * selection script and out to GameOverScript.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerMove : MonoBehaviour
{

    public float Speed = 8f;
    public float JumpSpeed = 800f;


    public bool IsGrounded;
    public LayerMask FloorMask;
    public LayerMask WallMask;
    /// <summary>
    /// Point1 and Point2 are opposite corners of the floor check box, and Point3 and Point4 are
    /// those of the wall check box.
    /// </summary>
    public GameObject Point1;
    public GameObject Point2;
    public GameObject Point3;
    public GameObject Point4;
    private Rigidbody2D Rigid;

    public bool ChangeControl;
    private bool WallDetect;
    public GameObject Enemy;


    /// <summary>
    /// Each hit lowers Life and then indexes PrintLife with it. From 3, hits show PrintLife[2],
    /// then [1], then [0], so PrintLife needs at least as many entries as the starting Life.
    /// </summary>
    public int Life =3;
    /// <summary>
    /// Holds the seconds since the last shot, not a rate; a shot needs more than 0.2.
    /// </summary>
    public float FireRate;
    private bool LookRight;
    public GameObject Bullet;

    /// <summary>
    /// Indexes Skins and LifeCharacter, and is the value written as "Winner".
    /// </summary>
    private int ChoosenCharacter;
    public List<GameObject> Skins;
    public List<GameObject> LifeCharacter;
    public List<GameObject> PrintLife;

    /// <summary>
    /// DirDetect gives all eight animators the same Walk value every frame, so each one must be
    /// assigned.
    /// </summary>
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
        ChoosenCharacter = PlayerPrefs.GetInt("P1Character");
        print(ChoosenCharacter);
        Skins[ChoosenCharacter].SetActive(true);
        LifeCharacter[ChoosenCharacter].SetActive(true);

    }    // Update is called once per frame
    void Update()
    {
        ShootSystem();
        DirDetect();
      


        IsGrounded = Physics2D.OverlapArea(Point2.transform.position, Point1.transform.position, FloorMask);
        WallDetect = Physics2D.OverlapArea(Point3.transform.position, Point4.transform.position, WallMask);

        // When airborne and clear of walls, or when grounded, the stick sets horizontal speed;
        // full tilt of 1 gives 8 units/s. When airborne against a wall, velocity is left to
        // physics, and ground wins when both checks hit.
        if (!IsGrounded && !WallDetect)
        {
           Rigid.velocity = new Vector2(Speed * Input.GetAxis("Joy1_Horizontal"), Rigid.velocity.y);



        }
        else if (IsGrounded)
        {
            Rigid.velocity = new Vector2(Speed * Input.GetAxis("Joy1_Horizontal"), Rigid.velocity.y);



            // Jump reads Joystick2Button0 while movement reads Joy1_Horizontal, and it works only
            // on the ground.
            if (Input.GetKeyDown(KeyCode.Joystick2Button0))
            {

                Rigid.AddForce(Vector2.up * JumpSpeed);

            }

        }

        if(Life <= 0)
        {

            // Removal happens on the first Update after Life drops to 0 or below.
            Destroy(this.gameObject);
        }

    }
    private void OnTriggerEnter2D(Collider2D col)
    {

        if(col.tag =="Finish")
        {

            print("Gana el player 1");
            PlayerPrefs.SetInt("Winner", ChoosenCharacter);
            SceneManager.LoadScene(3);

        }


        if (col.tag == "Bullet2")
        {


            Life--;
            PrintLife[Life].SetActive(true);

        }

        if(col.tag =="Respawn")
        {

            // A Respawn trigger costs all remaining lives at once and shows PrintLife[0].
            Life = 0;
            PrintLife[Life].SetActive(true);
        }

    }

    private void ShootSystem()
    {

        // The timer grows every frame, pressed or not, so a press after 0.2 s without shooting
        // fires at once.
        FireRate += Time.deltaTime;

        if (FireRate > 0.2f && Input.GetKeyDown(KeyCode.Joystick2Button1))
        {
            if (LookRight)
            {

                FireRate = 0;

                // The Y rotation of 0 or 180 matches the body's facing. The bullet scripts move
                // along their local right, so 180 sends them toward negative x.
                var clone = Instantiate(Bullet, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));

                // Shots that hit nothing are removed after 2 s; at the bullet scripts' speed of 12
                // that is 24 units of travel.
                Destroy(clone, 2f);



            }
            else
            {

                FireRate = 0;

                var clone = Instantiate(Bullet, transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));

                Destroy(clone, 2f);


            }

        }


    }

   void DirDetect()
    {

        // A zero axis leaves LookRight and the rotation unchanged and only stops Walk, so shots
        // keep the last facing.
        if (Input.GetAxis("Joy1_Horizontal") > 0)
        {

            LookRight = true;

            transform.rotation = Quaternion.Euler(new Vector3(0, 0,0));
            Anim.SetBool("Walk", true);
            Anim1.SetBool("Walk", true);
            Anim2.SetBool("Walk", true);
            Anim3.SetBool("Walk", true);
            Anim4.SetBool("Walk", true);
            Anim5.SetBool("Walk", true);
            Anim6.SetBool("Walk", true);
            Anim7.SetBool("Walk", true);



        }
        else if (Input.GetAxis("Joy1_Horizontal") < 0)
        {
            LookRight = false;

            transform.rotation = Quaternion.Euler(new Vector3(0, 180,0));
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
