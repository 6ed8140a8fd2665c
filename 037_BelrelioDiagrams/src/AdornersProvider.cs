using System.Windows;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
}
