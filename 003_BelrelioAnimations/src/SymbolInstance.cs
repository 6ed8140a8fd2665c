/*
 * Places a referenced Scene as a single element without drawing that scene itself. Update builds a
 * private clone through the serialization service, advances the clone's first timeline if it
 * auto-starts and updates the clone, and Draw renders that clone. Structural changes in the
 * referenced scene discard the clone and invalidate the instance, so the next Update rebuilds it.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	[StoredClass("Animations.SymbolInstance")]
	public class SymbolInstance : PrimitiveElement
	{
		/// <summary>
		/// Starts true so the first Update always builds a clone.
		/// </summary>
		private bool isCloneDirty = true;

		private Scene scene;
		private Scene sceneClone;

		[StoredProperty(StoreMode = PropertyStoreMode.Reference)]
		public Scene Scene
		{
			get
			{
				return this.scene;
			}
			set
			{
				if (this.scene != value)
				{
					// Handlers move from the old scene to the new one around SetProperty, so
					// events from a replaced scene no longer reach this instance.
					if (this.scene != null)
					{
						this.scene.GraphChanged -= this.Scene_GraphChanged;
						this.scene.Invalidated -= this.Scene_Invalidated;
					}
					this.SetProperty(ref this.scene, value, InvalidateMode.All, nameof(Scene));
					if (this.scene != null)
					{
						this.scene.Invalidated += this.Scene_Invalidated;
						this.scene.GraphChanged += this.Scene_GraphChanged;
					}
				}
			}
		}

		public Vector2D Location
		{
			get
			{
				return Vector2D.Empty;
			}
		}

		public double ActualWidth
		{
			get
			{
				// Size comes from the referenced scene; with no scene both dimensions are 0,
				// giving an empty box at the origin.
				if (this.Scene == null)
					return 0;
				return Scene.Width;
			}
		}

		public double ActualHeight
		{
			get
			{
				if (this.Scene == null)
					return 0;
				return Scene.Height;
			}
		}

		private void Scene_GraphChanged(object sender, GraphChangedEventArgs e)
		{
			// Dropping the clone as well as setting the flag makes the next Update clone the
			// changed scene.
			this.isCloneDirty = true;
			this.sceneClone = null;
			this.Invalidate(InvalidateMode.All);
		}

		private void Scene_Invalidated(object sender, InvalidateNotification e)
		{
		}

		public override void Update(ElementUpdateArgs args)
		{
			if (this.isCloneDirty || sceneClone == null)
			{
				RecreateClone(args);
			}
			if (this.sceneClone != null)
			{
				// The handler is attached only while the clone updates, so any invalidation the
				// clone raises during this call invalidates this instance and clears its cached
				// visual. Detaching afterwards keeps subscriptions from piling up across calls.
				this.sceneClone.Invalidated += this.SceneClone_Invalidated;

				if (sceneClone.Timelines.Count > 0)
				{
					var timeline = sceneClone.Timelines[0];
					if (timeline.AutoStart)
					{
						// args.Time is converted with GetLocalTime before the timeline is moved to
						// it.
						int time = timeline.GetLocalTime(args.Time);
						AnimationUtilities.MoveTo(timeline, time, args.Processor);
					}
				}
				this.sceneClone.Update(args);
				this.sceneClone.Invalidated -= this.SceneClone_Invalidated;
			}
		}

		private void SceneClone_Invalidated(object sender, InvalidateNotification e)
		{
			this.Invalidate(InvalidateMode.All);
		}

		private void RecreateClone(ElementUpdateArgs args)
		{
			if (Scene != null)
			{
				this.sceneClone = args.SerializationService.CreateClone(Scene);
			}
			else
			{
				this.sceneClone = null;
			}
			// The flag is cleared even with no scene; while the clone stays null, Update still
			// calls this on every pass.
			this.isCloneDirty= false;
		}
		protected override void Draw(IDrawingContext context)
		{
			// Nothing is drawn until an Update has produced a clone.
			if (this.sceneClone != null)
			{
				AnimatorProjector.Instance.Draw(this.sceneClone, context, null, false);
			}
		}

		public override void MoveCore(Vector2D delta, Vector2D localDelta)
		{
			// There are no position fields, so moving shifts the element's own offset by the local
			// delta.
			this.OffsetX += localDelta.X;
			this.OffsetY += localDelta.Y;
		}

		public override Rectangle2D GetOriginalBoundingBox()
		{
			return new Rectangle2D(0, 0, ActualWidth, ActualHeight);
		}

		public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
		{
			Rectangle2D original = new Rectangle2D(0, 0, ActualWidth, ActualHeight);
			AffineTransform transform = this.ToAncestorSystem(ancestor);
			return Rectangle2D.BuildByPoints(transform.Apply(original.BottomLeft), transform.Apply(original.BottomRight), transform.Apply(original.TopLeft), transform.Apply(original.TopRight));
		}

		public override Rectangle2D GetBoundingBox()
		{
			Rectangle2D original = new Rectangle2D(0, 0, ActualWidth, ActualHeight);
			AffineTransform transform = this.ToWorldSystem();
			return Rectangle2D.BuildByPoints(transform.Apply(original.BottomLeft), transform.Apply(original.BottomRight), transform.Apply(original.TopLeft), transform.Apply(original.TopRight));
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}
	}
}
