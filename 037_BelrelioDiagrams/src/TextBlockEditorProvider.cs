using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Belrelio.Drawing;
using Belrelio.Framework.Utilities;

using Belrelio;

namespace Belrelio.Diagrams
{
}
