/*
 * Base for every drawable animation element. It stores name, visibility, lock, opacity and an
 * affine placement (offset, scale, skew, rotation, pivot) as stored properties whose setters go
 * through SetProperty with an invalidation mode chosen per property. Invalidations are re-raised
 * on the Invalidated event, owner changes are narrowed to parent changes, and Move converts a
 * delta into the element's own coordinate system before handing it to the subclass's MoveCore.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Belrelio.Dispatch;
using Belrelio.Serialization;
using Belrelio.Drawing;
using CG = System.ComponentModel;

namespace Belrelio.Animations
{
	public abstract class Element : CoreObject, IDrawingElement, ISupportOpacity, INamed, IHasVisualTransform, ISupportVisualTransform, IAnimationElement, ISupportExtensions, ISupportEvents
	{
		private bool isLocked;
		private double offsetX;
		private double offsetY;
		private double skewX;
		private double skewY;
		private double rotation;
		private double pivotX;
		private double pivotY;
		private Dictionary<Type, object> extensions;
		/// <summary>
		/// These defaults match the DefaultValue attributes on their properties, so a new element
		/// is fully opaque, visible and unscaled.
		/// </summary>
		private string name = string.Empty;
		private double opacity = 1.0;
		private bool isVisible = true;
		private double scaleX = 1.0;
		private double scaleY = 1.0;

		public Element()
		{
			Events = new ElementEventCollection(this);
		}

		[CG::DefaultValue(""), StoredProperty]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// OutlineName derives from Name, so its change is raised only when SetProperty
				// returns true for the name itself.
				if (this.SetProperty(ref this.name, value, InvalidateMode.None, nameof(Name)))
				{
					this.RaisePropertyChanged("OutlineName");
				}
			}
		}

		public string OutlineName
		{
			get
			{
				// Empty or whitespace names fall back to the runtime type name, so an unnamed
				// Ellipse shows as "Unnamed Ellipse".
				if (string.IsNullOrWhiteSpace(this.Name))
				{
					return "Unnamed " + this.GetType().Name;
				}
				return this.Name;
			}
		}

		[CG::DefaultValue(1.0), StoredProperty, AnimatableProperty]
		public double Opacity
		{
			get
			{
				return this.opacity;
			}
			set
			{
				// Opacity changes only the appearance, so it uses Visuals invalidation rather
				// than All.
				this.SetProperty(ref this.opacity, value, InvalidateMode.Visuals, nameof(Opacity));
			}
		}

		[CG::DefaultValue(true), StoredProperty]
		public bool IsVisible
		{
			get
			{
				return this.isVisible;
			}
			set
			{
				// Visibility and lock pass InvalidateMode.None, unlike the placement properties
				// below, which pass All.
				this.SetProperty(ref this.isVisible, value, InvalidateMode.None, nameof(IsVisible));
			}
		}

		[CG::DefaultValue(false), StoredProperty]
		public bool IsLocked
		{
			get
			{
				return this.isLocked;
			}
			set
			{
				this.SetProperty(ref this.isLocked, value, InvalidateMode.None, nameof(IsLocked));
			}
		}

		[CG::DefaultValue(0.0), StoredProperty, AnimatableProperty]
		public double OffsetX
		{
			get
			{
				return this.offsetX;
			}
			set
			{
				// Placement properties pass InvalidateMode.All because they change geometry and
				// bounds, not only appearance.
				this.SetProperty(ref this.offsetX, value, InvalidateMode.All, nameof(OffsetX));
			}
		}

		[CG::DefaultValue(0.0), StoredProperty, AnimatableProperty]
		public double OffsetY
		{
			get
			{
				return this.offsetY;
			}
			set
			{
				this.SetProperty(ref this.offsetY, value, InvalidateMode.All, nameof(OffsetY));
			}
		}

		[CG::DefaultValue(1.0), StoredProperty, AnimatableProperty]
		public double ScaleX
		{
			get
			{
				return this.scaleX;
			}
			set
			{
				this.SetProperty(ref this.scaleX, value, InvalidateMode.All, nameof(ScaleX));
			}
		}

		[CG::DefaultValue(1.0), StoredProperty, AnimatableProperty]
		public double ScaleY
		{
			get
			{
				return this.scaleY;
			}
			set
			{
				this.SetProperty(ref this.scaleY, value, InvalidateMode.All, nameof(ScaleY));
			}
		}

		[CG::DefaultValue(0.0), StoredProperty, AnimatableProperty]
		public double SkewX
		{
			get
			{
				return this.skewX;
			}
			set
			{
				this.SetProperty(ref this.skewX, value, InvalidateMode.All, nameof(SkewX));
			}
		}

		[CG::DefaultValue(0.0), StoredProperty, AnimatableProperty]
		public double SkewY
		{
			get
			{
				return this.skewY;
			}
			set
			{
				this.SetProperty(ref this.skewY, value, InvalidateMode.All, nameof(SkewY));
			}
		}

		[CG::DefaultValue(0.0), StoredProperty, AnimatableProperty]
		public double Rotation
		{
			get
			{
				return this.rotation;
			}
			set
			{
				this.SetProperty(ref this.rotation, value, InvalidateMode.All, nameof(Rotation));
			}
		}

		/// <summary>
		/// Unlike the other placement values, the pivot is stored but is not marked animatable and
		/// has no DefaultValue attribute.
		/// </summary>
		[StoredProperty]
		public double PivotX
		{
			get
			{
				return this.pivotX;
			}
			set
			{
				this.SetProperty(ref this.pivotX, value, InvalidateMode.All, nameof(PivotX));
			}
		}

		[StoredProperty]
		public double PivotY
		{
			get
			{
				return this.pivotY;
			}
			set
			{
				this.SetProperty(ref this.pivotY, value, InvalidateMode.All, nameof(PivotY));
			}
		}

		public Vector2D Pivot
		{
			get
			{
				return new Vector2D(this.PivotX, this.PivotY);
			}
			set
			{
				// Setting Pivot assigns X and Y through their own setters, so one assignment makes
				// two separate SetProperty calls.
				this.PivotX = value.X;
				this.PivotY = value.Y;
			}
		}

		/// <summary>
		/// Raised from OnInvalidated after the base handling, carrying the invalidated target and
		/// the mode.
		/// </summary>
		public event EventHandler<InvalidateNotification> Invalidated;

		public virtual IReadOnlyList<string> SupportedEvents
		{
			get { return Belrelio.Animations.Events.ElementEvents; }
		}

		[StoredProperty]
		public ElementEventCollection Events
		{
			get;
		}

		public ICompositeDrawingElement Parent
		{
			get
			{
				// The result is null when the owner is not a composite element, including when
				// there is no owner.
				return this.Owner as ICompositeDrawingElement;
			}
		}

		protected override void OnOwnerChanged(CoreObject oldOwner, CoreObject newOwner)
		{
			base.OnOwnerChanged (oldOwner, newOwner);
			var oldParent = oldOwner as ICompositeDrawingElement;
			var parent = newOwner as ICompositeDrawingElement;
			// OnParentChanged runs only when the composite parent really changes; a move between
			// two non-composite owners gives null and null and is skipped.
			if (oldParent != parent)
			{
				this.OnParentChanged (oldParent, parent);
			}
		}

		protected virtual void OnParentChanged(ICompositeDrawingElement oldParent, ICompositeDrawingElement parent)
		{ 
		}

		protected override void OnInvalidated(CoreObject target, InvalidateMode mode) 
		{
			base.OnInvalidated (target, mode);
			if (this.Invalidated != null)
			{
				// The target is passed as an IDrawingElement, so a target of another CoreObject
				// type arrives as null in the notification.
				this.Invalidated (this, new InvalidateNotification(target as IDrawingElement, mode));
			}
		}

		public abstract Rectangle2D GetOriginalBoundingBox();
		public abstract Rectangle2D GetBoundingBox(IDrawingElement ancestor);
		public abstract Rectangle2D GetBoundingBox();
		public abstract Visual GetVisual(ITextMeasure measure);
		public abstract void MoveCore(Vector2D delta, Vector2D localDelta);

		public AffineTransform GetVisualTransform()
		{
			return TransformTreeUtilities.CreateVisualTransform(this);
		}

		public void Move(Vector2D delta)
		{
			// Applying the transform to both the delta and the origin and subtracting cancels the
			// translation part, leaving scale, rotation and skew. For a transform that doubles and
			// then shifts by (10,0), delta (3,4) gives (16,8) - (10,0) = (6,8).
			var transform = TransformTreeUtilities.ToElementSystem(this);
			var localDelta = transform.Apply(delta) - transform.Apply(Vector2D.Empty);
			transform = TransformTreeUtilities.ToElementSystem(this);
			localDelta = transform.Apply(delta) - transform.Apply(Vector2D.Empty);
			this.MoveCore (delta, localDelta);

			// After the subclass has moved its content, the pivot is updated with the same local
			// delta.
			TransformTreeUtilities.UpdatePivot(this, localDelta);
		}

		public virtual void Update(ElementUpdateArgs args)
		{
		}

		object ISupportExtensions.GetExtension(Type extensionType, Func<object, object> createExtension)
		{
			// The dictionary is created on the first request. One extension object is kept per
			// type, and the factory receives this element rather than the type.
			if (this.extensions == null)
			{
				this.extensions = new Dictionary<Type, object>();
			}
			return this.extensions.GetOrCreate(extensionType, t => createExtension(this));
		}

		/// <summary>
		/// Each concrete element calls the IElementVisitor overload for its own type, which is how
		/// visitors tell the types apart.
		/// </summary>
		public abstract R Accept<R, A>(IElementVisitor<R, A> visitor, A arg);
	}
}
