/// <summary>
/// An edge of a triangulation, as split in an EdgeHit.
/// </summary>
public class Edge
{
}
