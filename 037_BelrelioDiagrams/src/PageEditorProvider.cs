using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;
using Belrelio.Framework.Utilities;

using Belrelio;

namespace Belrelio.Diagrams
{
}
