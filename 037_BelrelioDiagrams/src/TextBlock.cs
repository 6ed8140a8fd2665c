using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Framework.Utilities;

using Belrelio;

namespace Belrelio.Diagrams
{
}
