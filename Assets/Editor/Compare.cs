/// <summary>
/// Three-way comparison outcome: less than, equal to or greater than.
/// </summary>
public enum Compare
{
    Less,
    Equal,
    Greater
}
