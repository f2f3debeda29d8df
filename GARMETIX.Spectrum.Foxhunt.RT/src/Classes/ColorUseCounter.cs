/*
 * Pairs a color and its ID with a use count that starts at one, because the constructor increments
 * it from zero.
 */
using System.Drawing;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  class ColorUseCounter
  {
    public int Count { get; set; }

    public Color Color { get; set; }

    public int ColorID { get; set; }

    public ColorUseCounter(int ColorID, Color Color)
    {
      this.ColorID = ColorID;

      this.Color = Color;

      this.Count += 1;
    }
  }
}
