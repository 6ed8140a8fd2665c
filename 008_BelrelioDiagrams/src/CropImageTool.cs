using Belrelio.Drawing;
using Belrelio.Drawing.BasicElements;

namespace Belrelio.Diagrams
{
}
