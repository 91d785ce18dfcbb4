/*
 * Holds a named point that can be switched on or off, with position and target coordinate arrays,
 * all set by the constructor.
 */
namespace MelraLor
{
    class PointOfInterest
    {
        public bool Active { get; set; }
        public string Name { get; set; }
        public double[] Position { get; set; }
        public double[] Target { get; set; }

        public PointOfInterest(bool Active, string Name, double[] Position, double[] Target)
        {
            this.Active = Active;
            this.Name = Name;
            // The arrays are stored by reference, so later changes the caller makes to them also
            // change this point.
            this.Position = Position;
            this.Target = Target;
        }

    }
}
