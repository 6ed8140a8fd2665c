/*
 * Drives drag-to-create for new-element tools. A press only records its position, and the element
 * is created once the pointer has moved more than 7 view units. From then on, every move
 * repositions the element between the snapped, model-space press and current points. Release
 * commits the transaction opened at creation and cancel rolls it back. A press that never passes
 * the threshold creates nothing.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Behaviour for all new drag tools
    /// </summary>
    public class NewToolBehaviour : ToolBehaviour<NewToolBase>
    {
        private Vector2D startPos;
        private Vector2D startPoint;
        private Vector2D endPoint;
        
        public NewToolBehaviour(NewToolBase tool)
            : base(tool)
        {
            this.ChangeTracker = this.Tool.Container.Resolve<ChangeTracker>();
            this.SnapService = this.Tool.Container.Resolve<ISnapService>();
        }

        public ChangeTracker ChangeTracker { get; private set; }

        public ISnapService SnapService { get; private set; }

        public override void Prepare(MouseData data)
        {
            this.startPos = data.Position;
        }

        public override void Move(MouseData data)
        {
            if (!this.IsActive)
            {
                // wait for minimum mouse move
                if ((this.startPos - data.Position).Length > 7.0)
                {
                    this.IsActive = true;

                    // Creation, insertion into the root element and the initial position all
                    // happen inside one transaction, so Cancel can roll them back together.
                    this.ChangeTracker.BeginTransaction();

                    this.Tool.CreateNewElement();

                    this.Tool.InitNewElement();

                    this.startPoint = this.startPos;
                    this.endPoint = data.Position;

                    this.Tool.ViewModel.GetRootElement().Elements.Add(this.Tool.NewElement);

                    // The first placement is unsnapped; snapping starts with the block below.
                    this.Tool.InitPosition(this.Tool.ViewModel.ToModel(this.startPoint), this.Tool.ViewModel.ToModel(this.endPoint));

                    this.OnAfterCreate(data);

                    // The operation opened here is closed by End or Cancel before the transaction
                    // is finished.
                    this.ChangeTracker.BeginOperation();

                    this.ShowTextHit();
                }
            }

            if (this.IsActive)
            {
                this.endPoint = data.Position;

                // Both ends are converted to model space and snapped afresh on every move, because
                // startPoint and endPoint are kept in view coordinates.
                Vector2D startP = this.SnapService.SnapPoint(this.Tool.ViewModel.ToModel(this.startPoint));
                Vector2D endP = this.SnapService.SnapPoint(this.Tool.ViewModel.ToModel(this.endPoint));

                this.Tool.InitPosition(startP, endP);
            }
        }

        public override void End(MouseData data)
        {
            if (this.IsActive)
            {
                this.HideTextHint();

                // if we are under minimum, snap end point and keep it
                if ((this.endPoint - this.startPoint).Length < 10.0)
                {
                    // A drag shorter than 10 view units gives a default box of 160 by 80 model
                    // units centred on the snapped end point. For example, an end point of
                    // (200,100) gives corners (120,60) and (280,140).
                    Vector2D endPoint = this.SnapService.SnapPoint(this.Tool.ViewModel.ToModel(this.endPoint));
                    this.Tool.InitPosition(endPoint - new Vector2D(80, 40), endPoint + new Vector2D(80, 40));
                }

                this.ChangeTracker.EndOperation();

                this.ChangeTracker.CommitTransaction();

                // The new element becomes the only selection, and only after the commit.
                this.Tool.Container.Resolve<SelectionService>().Select(this.Tool.NewElement, SelectionMode.Replace);
            }
        }

        public override void Cancel(MouseData data)
        {
            if (this.IsActive)
            {
                this.HideTextHint();

                this.ChangeTracker.EndOperation();

                this.ChangeTracker.RollbackTransaction();
            }
        }

        protected virtual void OnAfterCreate(MouseData data)
        {
        }

        private TextHintAdorner textHintAdorner;

        private void ShowTextHit()
        {
            this.textHintAdorner = new TextHintAdorner(this.Tool.Container, this.Tool.NewElement, TextHindAdornerKind.Size);

            this.Tool.ViewModel.HighlightAdornerGroup.Adorners.Add(this.textHintAdorner);
        }

        private void HideTextHint()
        {
            this.Tool.ViewModel.HighlightAdornerGroup.Adorners.Remove(this.textHintAdorner);
            this.textHintAdorner = null;
        }
    }
}
