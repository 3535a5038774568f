// The start: does the Unity player's part (the next issue writes it).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
