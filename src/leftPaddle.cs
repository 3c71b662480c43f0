/*
 * Moves the left paddle up and down from the WASD axis within plus or minus yBound. The ball
 * recentres and reactivates it after each goal and hides it when the match ends.
 */
using UnityEngine;

public class leftPaddle : MonoBehaviour
{
    public float speed = 5f;
    private float yBound = 6f;

    Rigidbody2D rb;

    public void resetPaddlePosition()
    {
        gameObject.SetActive(true);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    public void deactivatePaddle()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        var movement = Input.GetAxisRaw("WASD") * speed * Time.fixedDeltaTime;
        // Clamping keeps the paddle within six units of the centre line.
        var yMove = Mathf.Clamp(rb.position.y + movement, -yBound, yBound);

        rb.MovePosition(new Vector2(rb.position.x, yMove));
    }
}
