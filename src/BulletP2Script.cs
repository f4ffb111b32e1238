using UnityEngine;

/// <summary>
/// Bullet that ignores colliders tagged Player2 and removes itself on any other trigger contact.
/// </summary>
public class BulletP2Script : MonoBehaviour
{
    int speed = 12;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Moves along its own local right, so a 180-degree Y rotation at spawn sends it left.
        transform.Translate(Vector2.right * speed * Time.deltaTime);
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        if(col.tag != "Player2")
        {
            Destroy(gameObject);
        }

    }

}
