using System.Collections.Generic;
using System.ComponentModel;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The designer tool bar's tool commands, each on the document that the button passes, and the
    /// tool bar's tool groups of the selected document.
    /// </summary>
    public class ToolModel : ChildViewModel<DesignerModel>
    {
        // Built once per document, so each document keeps the tool that its groups show last.
        private readonly Dictionary<DocumentModel, ToolGroup[]> groups = new Dictionary<DocumentModel, ToolGroup[]>();
        private DocumentModel document;

        public ToolModel(IContainer container, DesignerModel parent)
            : base(container, parent)
        {
            parent.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(DesignerModel.DocumentModel))
                {
                    OnDocumentChanged();
                }
            };
            OnDocumentChanged();
        }

        private void OnDocumentChanged()
        {
            if (document != null)
            {
                document.PropertyChanged -= Document_PropertyChanged;
            }
            document = ParentModel.DocumentModel;
            if (document != null)
            {
                document.PropertyChanged += Document_PropertyChanged;
                if (!groups.ContainsKey(document))
                {
                    groups[document] = new[]
                    {
                        new ToolGroup(document, document.LineTool, new Tool[] { document.LineTool, document.ConnectTool, document.ShapeTool, document.FreeHandTool }),
                        new ToolGroup(document, document.RectangleTool, new Tool[] { document.RectangleTool, document.DiamondTool, document.TextLabelTool }),
                        new ToolGroup(document, document.EllipseTool, new Tool[] { document.EllipseTool })
                    };
                }
            }
            RaisePropertyChanged(nameof(Point));
            RaisePropertyChanged(nameof(Rect));
            RaisePropertyChanged(nameof(Ellipse));
            RaisePropertyChanged(nameof(Cancel));
        }

        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DocumentModel.Tool))
            {
                RaisePropertyChanged(nameof(Cancel));
            }
        }

        /// <summary>
        /// The tools drawn point to point: line, connector, polyline and freehand.
        /// </summary>
        public ToolGroup Point
        {
            get { return document != null ? groups[document][0] : null; }
        }

        /// <summary>
        /// The tools that draw a box: rectangle, diamond and text.
        /// </summary>
        public ToolGroup Rect
        {
            get { return document != null ? groups[document][1] : null; }
        }

        public ToolGroup Ellipse
        {
            get { return document != null ? groups[document][2] : null; }
        }

        /// <summary>
        /// Whether the selection tool is on; turning it on cancels the drawing tool.
        /// </summary>
        public bool Cancel
        {
            get { return document != null && document.Tool == document.SelectTool; }
            set
            {
                if (value && document != null)
                {
                    document.SetTool(document.SelectTool);
                }
                // The selection tool is left only by choosing another tool, so the button stays on.
                RaisePropertyChanged(nameof(Cancel));
            }
        }

        public string CancelTip
        {
            get { return ParentModel.Captions.Select; }
        }

        /// <summary>
        /// Goes back to the selection tool.
        /// </summary>
        [Command]
        public void Select(DocumentModel document)
        {
            document.SetTool(document.SelectTool);
        }

        public bool SelectIsEnabled(DocumentModel document)
        {
            return document != null;
        }
    }
}
