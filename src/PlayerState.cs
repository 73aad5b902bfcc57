/// <summary>
/// A runner's state: Pre before the race starts, then Stopped, Going or Slowing by its speed and halt.
/// </summary>
public enum PlayerState
{
    Pre, Stopped, Going, Slowing, Finished, Ragdoll
}
