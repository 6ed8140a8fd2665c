/*
 * Declares PathBuilder as an empty class with no members.
 */
using AB = global::Android.Graphics;

namespace Belrelio.Drawing
{
  public class PathBuilder
  {
  }
}
