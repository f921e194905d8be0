    /// <summary>
    /// Prop type that adds nothing to PropBase and inherits all its behaviour.
    /// </summary>
    public class FollowAircraft : PropBase
    {
    }
