public class FlappyConfig
{
    // true: a tap makes the balloon jump; false: it floats up while the pointer is held.
    public static bool shouldJump = true;
}
