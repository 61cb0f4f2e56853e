/*
 * Enumerations for the kind of movement and its allowed directions.
 */
namespace MoveGraphLibrary
{
  public enum Movement
  {
    None = 0,
    Forward = 1,
    Circular = 2
  }

  public enum MovementFreedom
  {
    None = 0,
    NS = 1,
    WE = 2,
    Any = 3
  }
}
