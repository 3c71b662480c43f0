using UnityEngine;
using Xunit;

// The scene is shared state, as in the engine, so every test sits in this one class and runs alone.
public class jobTests
{
    Rigidbody2D ball => Program.ballObject.GetComponent<Rigidbody2D>();

    [Fact]
    public void startAndServe()
    {
        Program.layOut();
        Assert.Equal("0 I 0", Program.scoreBoard.text);
        Program.step();
        Assert.Equal(new Vector2(10, 0), ball.velocity);
        Assert.Equal(0.2f, ball.position.x, 0.0001f);
    }
}
