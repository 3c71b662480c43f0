/*
 * Runs a Pong-style match from the ball's side. The ball moves by its own velocity each physics
 * step, and the collision handler reacts to each contact by the other object's tag. Paddle hits
 * re-aim the ball by where it struck, walls flip its vertical speed, and goals score a point.
 * After a goal, the ball and both paddles return to the centre, then either a winner is shown or a
 * coroutine pauses before serving again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ball : MonoBehaviour
{
    public float xVelocity = 10f;
    public float maxAngle = 45f;
    public float waitTime = 1f;
    public int scoreToWin = 11;

    Rigidbody2D rb;
    float startAngle;
    rightPaddle rightPaddleScript;
    leftPaddle leftPaddleScript;

    public Text scoreBoard;

    int leftPlayerScore;
    int rightPlayerScore;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The first serve goes straight right at xVelocity, before any point is scored.
        rb.velocity = new Vector2(xVelocity, 0);
        scoreBoard.text = leftPlayerScore.ToString() + " I " + rightPlayerScore.ToString();
    }

    void FixedUpdate()
    {
        // The body moves by its velocity through MovePosition each fixed step, so every velocity
        // change below decides where the ball goes next.
        rb.MovePosition(rb.position + rb.velocity * Time.fixedDeltaTime);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("leftPaddle"))
        {
            float hitPointY = col.contacts[0].point.y;
            // The angle is the hit's offset from the paddle centre as a fraction of the paddle
            // height, times maxAngle. For example, centre y 0, hit y 1 and height 4 give -0.25
            // times 45, negated to 11.25 degrees, which turns the right vector upward.
            Vector2 direction = Quaternion.AngleAxis(-(((col.gameObject.transform.position.y - hitPointY) / col.collider.bounds.size.y) * maxAngle), Vector3.forward) * Vector2.right;
            // Scaling the unit direction by the old speed leaves the ball's speed unchanged by the
            // bounce.
            direction *= rb.velocity.magnitude;
            rb.velocity = direction;
        }

        if (col.gameObject.CompareTag("rightPaddle"))
        {
            float hitPointY = col.contacts[0].point.y;
            // This is the same rule without the negation, applied to a left-pointing vector, so a
            // hit above centre also sends the ball upward.
            Vector2 direction = Quaternion.AngleAxis(((col.gameObject.transform.position.y - hitPointY) / col.collider.bounds.size.y) * maxAngle, Vector3.forward) * Vector2.left;
            direction *= rb.velocity.magnitude;
            rb.velocity = direction;
        }

        if (col.gameObject.CompareTag("wall"))
        {
            // Only the vertical component flips, so horizontal speed is kept.
            rb.velocity = new Vector2(rb.velocity.x, -rb.velocity.y);
        }

        if (col.gameObject.CompareTag("leftGoal"))
        {
            transform.position = Vector2.zero;
            rb.velocity = Quaternion.AngleAxis(startAngle, Vector3.forward) * Vector2.right * xVelocity;
            leftPaddleScript = FindObjectOfType(typeof(leftPaddle)) as leftPaddle;
            leftPaddleScript.resetPaddlePosition();
            rightPaddleScript = FindObjectOfType(typeof(rightPaddle)) as rightPaddle;
            rightPaddleScript.resetPaddlePosition();
            rightPlayerScore++;

            // A win needs at least scoreToWin points and a lead of two. With 11, a score of 11 to
            // 10 plays on and 12 to 10 ends the match.
            if (rightPlayerScore >= scoreToWin && rightPlayerScore - leftPlayerScore >= 2)
            {
                scoreBoard.fontSize = 50;
                scoreBoard.text = "Right Player Wins! Final Score: " + leftPlayerScore.ToString() + " I " + rightPlayerScore.ToString();
                gameObject.SetActive(false);

                leftPaddleScript = FindObjectOfType(typeof(leftPaddle)) as leftPaddle;
                leftPaddleScript.deactivatePaddle();
                rightPaddleScript = FindObjectOfType(typeof(rightPaddle)) as rightPaddle;
                rightPaddleScript.deactivatePaddle();
            }
            else
            {
                scoreBoard.fontSize = 75;
                scoreBoard.text = leftPlayerScore.ToString() + " I " + rightPlayerScore.ToString();
                // The ball holds still at the centre until nextTurn restores a serve velocity
                // after waitTime seconds.
                rb.velocity = Vector2.zero;
                StartCoroutine(nextTurn(waitTime));
            }

        }

        if (col.gameObject.CompareTag("rightGoal"))
        {
            transform.position = Vector2.zero;
            rb.velocity = Quaternion.AngleAxis(startAngle, Vector3.forward) * Vector2.right * -xVelocity;
            leftPaddleScript = FindObjectOfType(typeof(leftPaddle)) as leftPaddle;
            leftPaddleScript.resetPaddlePosition();
            rightPaddleScript = FindObjectOfType(typeof(rightPaddle)) as rightPaddle;
            rightPaddleScript.resetPaddlePosition();
            leftPlayerScore++;

            if (leftPlayerScore >= scoreToWin && leftPlayerScore - rightPlayerScore >= 2)
            {
                scoreBoard.fontSize = 50;
                scoreBoard.text = "Left Player Wins! Final Score: " + leftPlayerScore.ToString() + " I " + rightPlayerScore.ToString();
                gameObject.SetActive(false);

                leftPaddleScript = FindObjectOfType(typeof(leftPaddle)) as leftPaddle;
                leftPaddleScript.deactivatePaddle();
                rightPaddleScript = FindObjectOfType(typeof(rightPaddle)) as rightPaddle;
                rightPaddleScript.deactivatePaddle();
            }
            else
            {
                scoreBoard.fontSize = 75;
                scoreBoard.text = leftPlayerScore.ToString() + " I " + rightPlayerScore.ToString();
                rb.velocity = Vector2.zero;
                StartCoroutine(nextTurnLeft(waitTime));
            }

        }

    }

    /// <summary>
    /// Waits, then serves toward the right. nextTurnLeft does the same toward the left after the
    /// left player scores.
    /// </summary>
    IEnumerator nextTurn(float time)
    {
        yield return new WaitForSeconds(time);
        rb.velocity = Quaternion.AngleAxis(startAngle, Vector3.forward) * Vector2.right * xVelocity;
    }

    IEnumerator nextTurnLeft(float time)
    {
        yield return new WaitForSeconds(time);
        rb.velocity = Quaternion.AngleAxis(startAngle, Vector3.forward) * Vector2.right * -xVelocity;
    }

}
