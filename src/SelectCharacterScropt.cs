/*
 * Runs character selection for two players. Each cursor object, Player1 and Player2, hops between
 * the slot objects in Positions, and its slot index is found each frame by matching positions.
 * Steps are throttled per player, and a cursor that lands on the other's slot is pushed aside on
 * the next frame. Confirming stops a cursor's stick steps and stores its slot index under
 * "P1Character" or "P2Character". Once both are confirmed, scene 5 or 6 is loaded; Escape or
 * either pad's button 7 loads scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class SelectCharacterScropt : MonoBehaviour
{

    public List<GameObject> Positions;
    public GameObject Player1;
    public GameObject Player2;

    /// <summary>
    /// Recomputed at the top of each Update; if a cursor sits on no slot, the value from an earlier
    /// frame stays.
    /// </summary>
    int ActualPositionP1;
    int ActualPositionP2;
    /// <summary>
    /// Holds the seconds since that player's last step, compared against 0.2.
    /// </summary>
    float ChangeP1Time;
    float ChangeP2Time;

    /// <summary>
    /// Records the direction of the last step, which picks the way a push goes.
    /// </summary>
    bool MoveLeftP1;
    bool MoveLeftP2;
    /// <summary>
    /// Set by a step and cleared only when that stick's axis reads exactly 0; a push happens only
    /// while it is set.
    /// </summary>
    bool MovingP1;
    bool MovingP2;

    /// <summary>
    /// Set on confirm and never cleared here; it blocks stick steps but not pushes or a repeated
    /// confirm.
    /// </summary>
    bool P1Selected;
    bool P2Selected;

    public GameObject SelectedP1;
    public GameObject P1image;

    public GameObject SelectedP2;
    public GameObject P2image;

    // Start is called before the first frame update
    void Start()
    {

        // Cursors start on slots 0 and 1, so Positions needs at least two entries.
        Player1.transform.position = Positions[0].transform.position;
        Player2.transform.position = Positions[1].transform.position;

        P1image.SetActive(true);
        P2image.SetActive(true);

        SelectedP1.SetActive(false);
        SelectedP2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {


        for(int i = 0; i < Positions.Count; i++)
        {

            // The lookup works because every move here places a cursor exactly on a slot's
            // position.
            if(Player1.transform.position == Positions[i].transform.position)
            {

                ActualPositionP1 = i;
            
            }

            if (Player2.transform.position == Positions[i].transform.position)
            {

                ActualPositionP2 = i;

            }


        }

        // Held sticks move a cursor at most one slot per 0.2 s, and not past the first or last slot.
        ChangeP1Time = ChangeP1Time + Time.deltaTime;
        ChangeP2Time = ChangeP2Time + Time.deltaTime;

        if (!P1Selected)
        {

            // With 4 slots, a cursor at index 3 takes no further right step, and one at index 0
            // takes no left step.
            if (Input.GetAxis("Joy1_Horizontal") > 0 && ChangeP1Time > 0.2f && ActualPositionP1 < Positions.Count - 1)
            {

                Player1.transform.position = Positions[ActualPositionP1 + 1].transform.position;

                ChangeP1Time = 0;
                MoveLeftP1 = false;
                MovingP1 = true;
            }


            if (Input.GetAxis("Joy1_Horizontal") < 0 && ChangeP1Time > 0.2f && ActualPositionP1 > 0)
            {


                Player1.transform.position = Positions[ActualPositionP1 - 1].transform.position;


                ChangeP1Time = 0;
                MoveLeftP1 = true;
                MovingP1 = true;

            }
        
        }


        if (!P2Selected)
        {

            if (Input.GetAxis("Joy2_Horizontal") > 0 && ChangeP2Time > 0.2f && ActualPositionP2 < Positions.Count - 1)
            {

                Player2.transform.position = Positions[ActualPositionP2 + 1].transform.position;

                ChangeP2Time = 0;
                MoveLeftP2 = false;
                MovingP2 = true;
            }


            if (Input.GetAxis("Joy2_Horizontal") < 0 && ChangeP2Time > 0.2f && ActualPositionP2 > 0)
            {


                Player2.transform.position = Positions[ActualPositionP2 - 1].transform.position;


                ChangeP2Time = 0;
                MoveLeftP2 = true;
                MovingP2 = true;

            }
        
        }

        if(Input.GetAxis("Joy2_Horizontal") == 0)
        {

            MovingP2 = false;

        }

        if(Input.GetAxis("Joy1_Horizontal") == 0)
        {

            MovingP1 = false;

        }


        // Indices were read at the top of this frame, so a cursor that lands on the other is
        // pushed one slot further on its next frame, in the direction it was moving, or back
        // where it came from when the other sits on the first or last slot.
        if(!MoveLeftP1 && ActualPositionP1 == ActualPositionP2 && MovingP1)
        {

            // With 4 slots, P1 stepping right onto P2 at slot 3 is sent back to slot 2; at slot 1
            // it goes on to slot 2.
            Player1.transform.position = Positions[ActualPositionP1 < Positions.Count - 1 ? ActualPositionP1 + 1 : ActualPositionP1 - 1].transform.position;
        }

        // Both cursors can be pushed in the same frame if both are moving, and a push does not
        // reset the step timer.
        if (!MoveLeftP2 && ActualPositionP1 == ActualPositionP2 && MovingP2)
        {

            Player2.transform.position = Positions[ActualPositionP2 < Positions.Count - 1 ? ActualPositionP2 + 1 : ActualPositionP2 - 1].transform.position;
        }



        if (MoveLeftP1 && ActualPositionP1 == ActualPositionP2 && MovingP1)
        {

            Player1.transform.position = Positions[ActualPositionP1 > 0 ? ActualPositionP1 - 1 : ActualPositionP1 + 1].transform.position;
        }

        if (MoveLeftP2 && ActualPositionP1 == ActualPositionP2 && MovingP2)
        {

            Player2.transform.position = Positions[ActualPositionP2 > 0 ? ActualPositionP2 - 1 : ActualPositionP2 + 1].transform.position;
        }

       // Joystick2Button0 confirms Player1's cursor and Joystick1Button0 confirms Player2's.
       // PlayerMove and PlayerMove2 read these keys back as indices into their Skins and
       // LifeCharacter lists.
       if(Input.GetKeyDown(KeyCode.Joystick2Button0))
        {

            P1Selected = true;
              PlayerPrefs.SetInt("P1Character", ActualPositionP1);
            P1image.SetActive(false);
            SelectedP1.SetActive(true);
 
            
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {

            P2Selected = true;
            PlayerPrefs.SetInt("P2Character", ActualPositionP2);
            P2image.SetActive(false);
            SelectedP2.SetActive(true);
        }


        if (P1Selected && P2Selected)
        {

            
            // The integer Random.Range excludes its upper bound, so this picks scene 5 or 6.
            SceneManager.LoadScene(Random.Range(5,7));
        }


        if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick2Button7) || Input.GetKeyDown(KeyCode.Escape))
        {

            SceneManager.LoadScene(1);

        }
    }
}
