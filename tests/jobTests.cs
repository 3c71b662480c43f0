/*
 * Drives the game through Program alone: each test rebuilds the scene with layOut, sets the ball's
 * position and velocity or the held axes directly, moves time with step, and checks velocities,
 * paddle heights and the scoreboard. The send helper places the ball before a single step, so the
 * scripts' FixedUpdate and the collision pass both act on those values within that step.
 */
using UnityEngine;
using Xunit;

// The scene is shared state, as in the engine, so every test sits in this one class and runs alone.
public class jobTests
{
    Rigidbody2D ball => Program.ballObject.GetComponent<Rigidbody2D>();
    float leftY => Program.leftPaddleObject.transform.position.y;
    float rightY => Program.rightPaddleObject.transform.position.y;

    static void run(int steps)
    {
        for (int i = 0; i < steps; i++)
            Program.step();
    }

    // Places the ball, gives it a velocity and runs one fixed step.
    void send(float x, float y, float xVelocity, float yVelocity)
    {
        Program.ballObject.transform.position = new Vector3(x, y, 0);
        ball.velocity = new Vector2(xVelocity, yVelocity);
        Program.step();
    }

    // Sends the ball into the goal at x, then waits out the serve.
    void goal(float x)
    {
        send(x, 0, x, 0);
        // 55 steps outlast the serve delay that scoring pins to between 46 and 55 steps after a
        // goal, so the next goal starts from a served ball.
        run(55);
    }

    [Fact]
    public void startAndServe()
    {
        Program.layOut();
        Assert.Equal("0 I 0", Program.scoreBoard.text);
        Program.step();
        Assert.Equal(new Vector2(10, 0), ball.velocity);
        // 0.2 is one step at the served speed: 10 × 0.02.
        Assert.Equal(0.2f, ball.position.x, 0.0001f);
    }

    [Fact]
    public void paddleControl()
    {
        Program.layOut();
        ball.velocity = Vector2.zero;
        Input.axes["WASD"] = 1;
        run(10);
        // Ten steps lift the left paddle by 1, i.e. 0.1 a step; 100 more would carry it 10 units,
        // so the expected ±6 are the ends of its travel.
        Assert.Equal(1f, leftY, 0.0001f);
        Assert.Equal(0f, rightY);
        Input.axes["Arrows"] = -1;
        run(100);
        Assert.Equal((6f, -6f), (leftY, rightY));
    }

    [Fact]
    public void paddleReturn()
    {
        Program.layOut();
        // Half a unit off the centre of a paddle 2 tall turns the ball by 11.25 degrees.
        send(-7.4f, 0.5f, -15, 0);
        // The speed is kept while the direction turns: 15 cos 11.25° ≈ 14.71 and 15 sin 11.25° ≈
        // 2.93; from speed 10 the right paddle gives −9.81 and −1.95.
        Assert.Equal(14.71f, ball.velocity.x, 0.01f);
        Assert.Equal(2.93f, ball.velocity.y, 0.01f);
        send(7.4f, -0.5f, 10, 0);
        Assert.Equal(-9.81f, ball.velocity.x, 0.01f);
        Assert.Equal(-1.95f, ball.velocity.y, 0.01f);
    }

    [Fact]
    public void wallBounce()
    {
        Program.layOut();
        send(3, 7, 4, 10);
        Assert.Equal(new Vector2(4, -10), ball.velocity);
    }

    [Theory]
    [InlineData(-9.2f, "0 I 1", 10)]
    [InlineData(9.2f, "1 I 0", -10)]
    public void scoring(float x, string board, float serve)
    {
        Program.layOut();
        Program.leftPaddleObject.transform.position = new Vector3(-8, 3, 0);
        Program.rightPaddleObject.transform.position = new Vector3(8, -3, 0);
        send(x, 0, x, 0);
        // Passing x as the speed too sends the ball outward into that side's goal; both paddles
        // are expected back at 0 within that same step.
        Assert.Equal((board, 75, 0f, 0f), (Program.scoreBoard.text, Program.scoreBoard.fontSize, leftY, rightY));
        run(45);
        Assert.Equal((Vector2.zero, Vector2.zero), (ball.position, ball.velocity));
        run(10);
        Assert.Equal(new Vector2(serve, 0), ball.velocity);
    }

    [Theory]
    [InlineData(9.2f, "11 I 10", "Left Player Wins! Final Score: 12 I 10")]
    [InlineData(-9.2f, "10 I 11", "Right Player Wins! Final Score: 10 I 12")]
    public void winByTwo(float x, string leadOfOne, string win)
    {
        Program.layOut();
        // Ten rounds of one goal each way leave the score level at 10 I 10, so the next goal gives
        // only a lead of one.
        for (int i = 0; i < 10; i++)
        {
            goal(9.2f);
            goal(-9.2f);
        }
        goal(x);
        Assert.Equal(leadOfOne, Program.scoreBoard.text);
        goal(x);
        Assert.Equal((win, 50), (Program.scoreBoard.text, Program.scoreBoard.fontSize));
        Assert.False(Program.ballObject.activeSelf || Program.leftPaddleObject.activeSelf || Program.rightPaddleObject.activeSelf);
        Assert.Empty(MonoBehaviour.waiting);
    }
}
