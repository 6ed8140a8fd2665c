/*
 * Keeps a group's main tool in step with the view service: when the service's current tool changes
 * to one of this group's tools, that tool becomes the main tool.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing.UI
{
    public class ToolGroup : Observable
    {
        private readonly IViewService _viewService;
        private Tool _mainTool;

        public ToolGroup(IViewService viewService, Tool mainTool, IEnumerable<Tool> tools)
        {
            _viewService = viewService;
            _viewService.PropertyChanged += _viewService_PropertyChanged;
            _mainTool = mainTool;
            // Copied into an array, so later changes to the passed sequence do not change the
            // group's membership.
            Tools = tools.ToArray();
        }

        private void _viewService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Selecting a tool outside this group leaves MainTool unchanged.
            if (e.PropertyName == nameof(_viewService.Tool) && Tools.Contains(_viewService.Tool))
            {
                MainTool = _viewService.Tool;
            }
        }

        public Tool MainTool
        {
            get => _mainTool;
            set => SetProperty(ref _mainTool, value);
        }
        public IReadOnlyList<Tool> Tools { get; }
    }
}
