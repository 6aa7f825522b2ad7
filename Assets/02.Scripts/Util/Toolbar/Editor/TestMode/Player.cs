/// <summary>
/// Plain player data; Id stays -1 until the server copies the connection id into it.
/// </summary>
public class Player
{
    public int Id { get; set; } = -1;
}
