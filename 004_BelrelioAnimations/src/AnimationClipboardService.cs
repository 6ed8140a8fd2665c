/*
 * Copies, cuts, pastes, duplicates and deletes drawing elements and animation keyframes in the
 * editor. Copying wraps the selected elements, or the selected keyframes, in an
 * AnimationClipboardData with a cloned scene timeline built by CopyKeyFramesVisitor. It serializes
 * that data behind this instance's guid, and may also place a PNG snapshot of the selected
 * elements on the clipboard. Pasting reads the clipboard type and then inserts text, a picture or
 * deserialized objects. Keyframes are merged back into the live timeline by one of two insert
 * visitors, and EnsureTimelineIsCorrect is called after each merge. Edits to the drawing or
 * timeline are grouped in ChangeTracker transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
	public class AnimationClipboardService : ClipboardService
	{
		/// <summary>
		/// Resolved from the container on first use of AnimationService and cached here.
		/// </summary>
		AnimationService animationService;
		/// <summary>
		/// Prefixed to every serialized clipboard string; paste code removes exactly this guid's
		/// string length from the front before deserializing.
		/// </summary>
		Guid guid = Guid.NewGuid();
		/// <summary>
		/// Passed to both the serializer and the deserializer, so writes and reads from this
		/// instance share one id map.
		/// </summary>
		Belrelio.Serialization.ObjectIdMap objectIdMap = new Belrelio.Serialization.ObjectIdMap();
		public AnimationClipboardService(IContainer container)
					: base(container)
		{
		}

		public AnimationService AnimationService
		{
			get { return animationService ?? (animationService = Container.Resolve<AnimationService>()); }
		}

		public override void Delete()
		{
			if (SelectionService.Selection.Count > 0)
			{
				// Both lists are taken before SelectionService.Clear runs, since clearing would
				// otherwise leave nothing to delete.
				var elementsToDelete = SelectionService.Selection.OfType<IDrawingElement>().ToList();
				var kfToDelete = SelectionService.Selection.OfType<KeyFrame>().ToList();
				SelectionService.Clear();
				ChangeTracker.BeginTransaction();
				//Elements must be processed first
				if (elementsToDelete.Count > 0)
				{
					foreach (IDrawingElement element in elementsToDelete)
					{
						element.Parent.Elements.Remove(element);
					}
					// Walks the tree after the removals, so only surviving elements get a
					// behaviour, and each is told about every deleted element.
					var drawingElements = DrawingTreeUtilities.GetItemsInTree(ViewModel.GetRootElement().Elements);
					foreach (var el in drawingElements)
					{
						var behaviour = Container.Resolve<IDesignTimeBehaviour>(el);
						foreach (IDrawingElement dele in elementsToDelete)
						{
							behaviour.OnElementDeleted(dele);
						}
					}
					// Drops element timelines of the deleted elements and, by default, of elements
					// they own.
					RemoveAssociatedAnimations(elementsToDelete);
				}
				if (kfToDelete.Count > 0)
				{
					foreach (var keyFrame in kfToDelete)
					{
						(keyFrame.Owner as KeyFrameTimeline).KeyFrames.Remove(keyFrame);
					}
					// Runs once after all keyframe removals rather than per keyframe.
					Container.Resolve<AnimationService>().Timeline.EnsureTimelineIsCorrect();
				}
				ChangeTracker.CommitTransaction();
			}
		}

		/// <summary>
		/// Collects matching timelines first and removes them afterwards, so the scene's timeline
		/// collections are not changed while they are being enumerated. Does nothing when the root
		/// is not a Scene.
		/// </summary>
		public void RemoveAssociatedAnimations(IEnumerable<object> elements, bool affectChilds = true)
		{
			var scene = ViewModel.GetRootElement() as Scene;
			if (scene != null)
			{
				var timelinesToDelete = new List<ElementTimeline>();
				foreach (var st in scene.Timelines)
				{
					foreach (var timeline in st.Timelines)
					{
						var elementTimeline = timeline as ElementTimeline;
						if (elementTimeline != null)
						{
							// With affectChilds, a timeline also matches when its element is owned
							// by one of the given elements.
							if (elements.Contains(elementTimeline.Element) || affectChilds && elements.ContainsOwnerOf(elementTimeline.Element as CoreObject))
							{
								timelinesToDelete.Add(elementTimeline);
							}
						}
					}
				}
				foreach (var timelineToRemove in timelinesToDelete)
				{
					(timelineToRemove.Owner as CompositeTimeline).Timelines.Remove(timelineToRemove);
				}
			}
		}

		/// <summary>
		/// The clipboard is set before Delete, because Delete clears the selection that
		/// CopyToString reads.
		/// </summary>
		public override void Cut()
		{
			ClipboardProvider.SetClipboardString(CopyToString());
			Delete();
		}

		public override void Copy()
		{
			CopyAsync();
		}

		/// <summary>
		/// The image is only produced when a renderer is registered, elements are selected and a
		/// drawing view exists; otherwise only the serialized string is stored.
		/// </summary>
		private async void CopyAsync()
		{
			var imageRenderer = Container.ResolveOptional<IImageRenderer>();
			var projector = Container.Resolve<IProjector>();
			if (imageRenderer != null && SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement)) && ViewModel.DrawingView != null)
			{
				// Union of the visual bounds of all selected elements, inflated by 10 as a margin.
				var bounds = Rectangle2D.UnionAll(SelectionService.Selection.OfType<IDrawingElement>().Select(e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext))).Inflate(10);
				var zoomFactor = 1d;
				if (bounds.Width < 100 || bounds.Height < 100)
				{
					// Small selections are scaled up so the shorter side reaches 100. Example:
					// bounds 50 by 200 give zoom 2, a DPI of 192 and a 100 by 400 image.
					zoomFactor = 100 / Math.Min(bounds.Width, bounds.Height);
				}
				var ms = new System.IO.MemoryStream();
				await imageRenderer.RenderImage(context =>
				{
					// Translating by the negative bounds location puts the selection's corner at
					// the image origin.
					context.StartTransform(AffineTransform.CreateTranslateTransform(-bounds.Location));
					// Only elements in the selection are drawn.
					Container.Resolve<IProjector>().Draw(ViewModel.GetRootElement(), context, e => SelectionService.Selection.Contains(e));
					context.EndTransform();

				}, ms, BitmapFormat.Png, 96 * zoomFactor, (int)(bounds.Width * zoomFactor), (int)(bounds.Height * zoomFactor), false);
				ClipboardProvider.SetClipboardString(CopyToString(), new ClipboardImageSource(ms.ToArray()));
				ms = null;
			}
			else
			{
				ClipboardProvider.SetClipboardString(CopyToString());
			}
		}

		/// <summary>
		/// Returns the guid followed by the serialized data, or an empty string when nothing is
		/// selected.
		/// </summary>
		private string CopyToString()
		{
			if (SelectionService.Selection.Count > 0)
			{
				AnimationClipboardData clipboard = new AnimationClipboardData();
				// An element selection takes precedence; keyframes are copied only when the
				// selection is assignable to KeyFrame.
				if (SelectionService.IsAssignable(typeof(IDrawingElement)))
				{
					CopyElements(clipboard);
				}
				else if (SelectionService.IsAssignable(typeof(KeyFrame)))
				{
					CopyKeyframes(clipboard);
				}
				return guid.ToString() + SerializationService.WriteToString(clipboard, objectIdMap);
			}
			return String.Empty;
		}

		public override void Paste()
		{
			PasteAsync(InsertPosition.ScreenCenter);
		}

		/// <summary>
		/// Object data goes through PasteFromString with no offset; other clipboard types ignore
		/// the position.
		/// </summary>
		private async void PasteAsync(InsertPosition position)
		{
			switch (ClipboardProvider.GetDataType())
			{
				case ClipboardDataType.Objects:
					string s = await ClipboardProvider.GetClipboardString();
					PasteFromString(s, position, Vector2D.Empty);
					break;
				case ClipboardDataType.Text:
					string text = await ClipboardProvider.GetText();
					PasteText(text);
					break;
				case ClipboardDataType.Picture:
					var picture = await ClipboardProvider.GetPicture();
					PastePicture(picture);
					break;
			}
		}

		void PasteText(string text)
		{
			// Centres a 200 by 100 box on the model point under the middle of the client area.
			var point = ViewModel.ToModel(ViewModel.ClientSize / 2);
			var rect = new Rectangle2D(point - new Vector2D(100, 50), new Vector2D(200, 100));

			var textElement = new BlockText
			{
				Name = "Text",
				Location = rect.Location,
				Size = rect.Size,
				Fill = FillPattern.Black,
				Text = text
			};
			DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), textElement);
		}

		/// <summary>
		/// Uses the same centred 200 by 100 box as PasteText.
		/// </summary>
		void PastePicture(byte[] data)
		{
			var point = ViewModel.ToModel(ViewModel.ClientSize / 2);
			var rect = new Rectangle2D(point - new Vector2D(100, 50), new Vector2D(200, 100));

			var picture = new Picture
			{
				Name = "Picture",
				Location = rect.Location,
				Size = rect.Size,
				Image = data
			};
			DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), picture);

		}
		public override void PasteInPlace()
		{
			PasteAsync(InsertPosition.Inplace);
		}

		/// <summary>
		/// Any exception during parsing or insertion is caught and the paste is abandoned.
		/// </summary>
		private void PasteFromString(string data, InsertPosition insertPosition, Vector2D offset)
		{
			try
			{
				if (!String.IsNullOrEmpty(data))
				{
					string gId = guid.ToString();
					string idPart = data.Substring(0, gId.Length);
					// Strips the guid prefix written by CopyToString before the remainder is
					// deserialized.
					data = data.Substring(gId.Length);
					var insertedData = SerializationService.ReadFromString(data, objectIdMap) as AnimationClipboardData;
					if (insertedData != null)
					{
						using (ChangeTracker.BeginTransaction())
						{
							if (insertedData.Elements.Count > 0)
							{
								// Pasted elements are inserted at the root, whatever their parent
								// was when copied.
								foreach (IDrawingElement element in insertedData.Elements)
								{
									DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), element);
								}
								Vector2D translationOffset = offset;
								if (insertPosition == InsertPosition.ScreenCenter)
								{
									// Elements are updated at the current animation time before
									// their bounds are measured.
									var updateArgs = new ElementUpdateArgs(Container.Resolve<IDrawingProcessor>(),
										SerializationService, Container.Resolve<AnimationService>().Time);
									foreach (IDrawingElement element in insertedData.Elements)
									{
										(element as Element).Update(updateArgs);
									}
									var projector = Container.Resolve<IProjector>();

									var clientCenter = ViewModel.ToModel(ViewModel.ClientSize / 2);
									var compositeBounds =
										Rectangle2D.UnionAll(insertedData.Elements.Select(
											e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext)));
									// Shifts the group so the centre of its combined bounds lands
									// on the screen centre, on top of any given offset.
									translationOffset += clientCenter - compositeBounds.Center;

								}
								if (translationOffset != Vector2D.Empty)
								{
									foreach (IDrawingElement element in insertedData.Elements)
									{
										(element as Element).Move(translationOffset);
									}
								}
								// A current time of 0 makes the time shift 0 minus the clipboard
								// timeline's start time.
								var visitor = new InsertKeyFramesVisitor(this.AnimationService.Timeline, 0);
								insertedData.Timeline.Accept(visitor);
								this.AnimationService.Timeline.EnsureTimelineIsCorrect();
								SelectionService.SelectMany(insertedData.Elements, SelectionMode.Replace);
							}
							else if (insertedData.Timeline != null)
							{
								// Without elements, the clipboard holds only keyframes, which are
								// pasted at the current time.
								PasteKeyframes(insertedData);
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		public override void PasteFormat()
		{
			PasteFormatAsync();
		}

		/// <summary>
		/// Copies the style of the first clipboard element onto every selected element in one
		/// transaction; nothing happens unless the selection is assignable to IDrawingElement.
		/// </summary>
		private async void PasteFormatAsync()
		{
			try
			{
				var data = await ClipboardProvider.GetClipboardString();
				if (!String.IsNullOrEmpty(data))
				{
					string gId = guid.ToString();
					string idPart = data.Substring(0, gId.Length);
					data = data.Substring(gId.Length);
					var insertedData = SerializationService.ReadFromString(data, objectIdMap) as AnimationClipboardData;
					if (insertedData != null)
					{
						if (insertedData.Elements.Count > 0)
						{
							var element = insertedData.Elements[0];
							if (element != null)
							{
								if (SelectionService.IsAssignable(typeof(IDrawingElement)))
								{
									using (ChangeTracker.BeginTransaction())
									{
										foreach (var selectedElement in SelectionService.Selection)
										{
											DrawingStyleUtilities.CopyStyle(element, selectedElement, StyleCopyFilter.All);
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies and pastes in place in one step. With the default delta of 20, each copy moves by
		/// (20, 20).
		/// </summary>
		public override void Duplicate(double delta = 20)
		{
			PasteFromString(CopyToString(), InsertPosition.Inplace, new Vector2D(delta, delta));
		}

		private enum InsertPosition { ScreenCenter, Inplace }

		/// <summary>
		/// Elements are copyable only if each one's behaviour allows it and, where a parent exists,
		/// the parent's behaviour allows copying children. Any keyframe selection is copyable.
		/// </summary>
		public override bool CanCopy()
		{

			if (SelectionService.IsAssignable(typeof(IDrawingElement)))
			{
				foreach (IDrawingElement element in SelectionService.Selection)
				{
					if (!(Container.Resolve<IDesignTimeBehaviour>(element).CanBeCopied()))
					{
						return false;
					}
					if (element.Parent != null)
					{
						if (!(Container.Resolve<IDesignTimeBehaviour>(element.Parent).CanChildBeCopied()))
						{
							return false;
						}
					}
				}
				return true;
			}
			else if (SelectionService.IsAssignable(typeof(KeyFrame)))
			{
				return true;
			}
			return false;
		}

		public override bool CanDelete()
		{
			return true;
		}

		/// <summary>
		/// Keyframes are copied for selected elements and for elements owned by a selected element.
		/// </summary>
		private void CopyElements(AnimationClipboardData clipboard)
		{
			foreach (IDrawingElement element in SelectionService.Selection)
			{
				clipboard.Elements.Add(element);
			}
			var visitor = new CopyKeyFramesVisitor(InSelectionOrParentInSelection, null);
			AnimationService.Timeline.Accept(visitor);

			clipboard.Timeline = visitor.Result;
		}

		bool InSelectionOrParentInSelection(object el)
		{
			var element = el as Element;
			return element != null && (SelectionService.Selection.Contains(element) || SelectionService.Selection.ContainsOwnerOf(element));

		}
		private void CopyKeyframes(AnimationClipboardData clipboard)
		{
			// No element filter is given, so every element timeline is walked and only selected
			// keyframes are kept.
			var visitor = new CopyKeyFramesVisitor(null, kf => SelectionService.Selection.Contains(kf));
			AnimationService.Timeline.Accept(visitor);

			clipboard.Timeline = visitor.Result;
		}

		/// <summary>
		/// With elements selected, every clipboard keyframe is applied to each selected Element,
		/// whatever element it came from. Otherwise keyframes go back to their own elements at the
		/// current time and become the selection.
		/// </summary>
		private void PasteKeyframes(AnimationClipboardData clipboard)
		{
			if (SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement)))
			{
				foreach (var element in SelectionService.Selection.OfType<Element>())
				{
					var visitor2 = new InsertKeyFramesInElementsVisitor(this.AnimationService.Timeline, element, this.AnimationService.Time);
					clipboard.Timeline.Accept(visitor2);
				}
				this.AnimationService.Timeline.EnsureTimelineIsCorrect();
			}
			else
			{
				var visitor = new InsertKeyFramesVisitor(this.AnimationService.Timeline, this.AnimationService.Time);
				clipboard.Timeline.Accept(visitor);
				this.AnimationService.Timeline.EnsureTimelineIsCorrect();
				SelectionService.SelectMany(visitor.InsertedKeyFrames, SelectionMode.Replace);
			}
		}

		/// <summary>
		/// Builds a detached SceneTimeline holding cloned keyframes. Result stays null unless a
		/// SceneTimeline is visited.
		/// </summary>
		class CopyKeyFramesVisitor : TimelineVisitor
		{
			readonly Func<object, bool> elementsFilter;
			readonly Func<KeyFrame, bool> keyFramesFilter;
			SceneTimeline sceneTimeline;
			ElementTimeline elementTimeline;
			public CopyKeyFramesVisitor(Func<object, bool> elementsFilter, Func<KeyFrame, bool> keyFramesFilter)
			{
				this.elementsFilter = elementsFilter;
				this.keyFramesFilter = keyFramesFilter;
			}

			public override void Visit(SceneTimeline timeline)
			{
				// Created on entering the scene so the element visits below have a container to
				// add to.
				sceneTimeline = new SceneTimeline();
				base.Visit(timeline);
			}
			public override void Visit(ElementTimeline timeline)
			{
				// A null filter accepts every element.
				if (elementsFilter == null || elementsFilter(timeline.Element))
				{
					this.elementTimeline = new ElementTimeline { Element = timeline.Element };
					base.Visit(timeline);
					// Element timelines left empty by the keyframe filter are not added to the
					// result.
					if (elementTimeline.Timelines.Count > 0)
					{
						sceneTimeline.Timelines.Add(elementTimeline);
					}
					elementTimeline = null;
				}
			}
			public override void Visit(PropertyTimeline timeline)
			{
				var clone = new PropertyTimeline { PropertyName = timeline.PropertyName };
				CloneKeyframesAndInsert(timeline, clone);
			}

			public override void Visit(MotionPathTimeline timeline)
			{
				var clone = new MotionPathTimeline();
				CloneKeyframesAndInsert(timeline, clone);
			}

			public override void Visit(SequenceTimeline timeline)
			{
				var clone = new SequenceTimeline { PropertyName = timeline.PropertyName };
				CloneKeyframesAndInsert(timeline, clone);
			}

			public override void Visit(StrokeDrawTimeline timeline)
			{
				var clone = new StrokeDrawTimeline();
				CloneKeyframesAndInsert(timeline, clone);
			}

			/// <summary>
			/// Adds the cloned timeline to the current element timeline only if at least one
			/// keyframe passed the filter.
			/// </summary>
			void CloneKeyframesAndInsert(KeyFrameTimeline timeline, KeyFrameTimeline cloneTimeline)
			{
				foreach (KeyFrame kf in timeline.KeyFrames)
				{
					if (keyFramesFilter == null || keyFramesFilter(kf))
					{
						cloneTimeline.KeyFrames.Add(kf.Clone());
					}
				}
				if (cloneTimeline.KeyFrames.Count > 0)
				{
					elementTimeline.Timelines.Add(cloneTimeline);
				}
			}

			public SceneTimeline Result
			{
				get { return sceneTimeline; }
			}
		}

		/// <summary>
		/// Merges a copied scene timeline into the live one, shifting all keyframe times so the
		/// copy starts at currentTime. The shifted clones are also recorded for selection.
		/// </summary>
		class InsertKeyFramesVisitor : TimelineVisitor
		{
			readonly SceneTimeline timelineToInsert;
			ElementTimeline elementTimelineToInsert;
			readonly int currentTime;
			int timeShift;
			public List<KeyFrame> InsertedKeyFrames = new List<KeyFrame>();
			public InsertKeyFramesVisitor(SceneTimeline timelineToInsert, int currentTime)
			{
				this.timelineToInsert = timelineToInsert;
				this.currentTime = currentTime;
			}
			public override void Visit(SceneTimeline timeline)
			{
				// Example: start time 300 and current time 1000 give a shift of 700, so a keyframe
				// at 450 lands at 1150.
				timeShift = currentTime - timeline.GetStartTime();
				base.Visit(timeline);
			}
			public override void Visit(ElementTimeline timeline)
			{
				// Element timelines are only merged when the element belongs to the same Scene as
				// the target timeline; others are skipped.
				if (timeline.Element is CoreObject &&
					this.timelineToInsert.GetAncestor<Scene>() == (timeline.Element as CoreObject).GetAncestor<Scene>())
				{
					elementTimelineToInsert = timelineToInsert.GetElementTimeline(timeline.Element, true);
					base.Visit(timeline);
					elementTimelineToInsert = null;
				}
			}
			public override void Visit(PropertyTimeline timeline)
			{
				var pTimelineToInsert = elementTimelineToInsert.GetPropertyTimeline(timeline.PropertyName, true);
				InsertKeyframes(timeline, pTimelineToInsert);
			}
			public override void Visit(SequenceTimeline timeline)
			{
				var sTimelineToInsert = elementTimelineToInsert.GetSequenceTimeline(timeline.PropertyName, true);
				InsertKeyframes(timeline, sTimelineToInsert);
			}
			public override void Visit(StrokeDrawTimeline timeline)
			{
				var sdTimelineToInsert = elementTimelineToInsert.GetStrokeDrawTimeline(true);
				InsertKeyframes(timeline, sdTimelineToInsert);
			}
			public override void Visit(MotionPathTimeline timeline)
			{
				var motionPathTimelineToInsert = elementTimelineToInsert.GetMotionPathTimeline(true);
				InsertKeyframes(timeline, motionPathTimelineToInsert);
			}

			/// <summary>
			/// Each keyframe is cloned, so the clipboard data can be inserted again.
			/// </summary>
			void InsertKeyframes(KeyFrameTimeline timeline, KeyFrameTimeline timelineToInsert)
			{
				foreach (KeyFrame kf in timeline.KeyFrames)
				{
					var clone = kf.Clone();
					clone.Time += timeShift;
					timelineToInsert.KeyFrames.Add(clone);
					InsertedKeyFrames.Add(clone);
				}
			}
		}

		/// <summary>
		/// Applies copied keyframes to one given element, keeping only kinds that element can use.
		/// Its element timeline is fetched once in the constructor.
		/// </summary>
		class InsertKeyFramesInElementsVisitor : TimelineVisitor
		{
			readonly SceneTimeline timelineToInsert;
			ElementTimeline elementTimelineToInsert;
			readonly int currentTime;
			int timeShift;

			public InsertKeyFramesInElementsVisitor(SceneTimeline timelineToInsert, Element element, int currentTime)
			{
				this.timelineToInsert = timelineToInsert;
				this.Element = element;
				this.currentTime = currentTime;
				elementTimelineToInsert = timelineToInsert.GetElementTimeline(element, true);
			}

			public Element Element { get; }
			public override void Visit(SceneTimeline timeline)
			{
				timeShift = currentTime - timeline.GetStartTime();
				base.Visit(timeline);
			}
			public override void Visit(PropertyTimeline timeline)
			{
				// Property keyframes are applied only when the element has that property and it is
				// animatable for the element's type.
				if (this.Element.HasProperty(timeline.PropertyName) &&
				    AnimatablePropertyInfo.GetProperty(Element.GetType(), timeline.PropertyName).IsAnimatable)
				{
					var pTimelineToInsert = elementTimelineToInsert.GetPropertyTimeline(timeline.PropertyName, true);
					InsertKeyFrames(timeline, pTimelineToInsert);
				}
			}

			public override void Visit(SequenceTimeline timeline)
			{
				if (this.Element is IEnsemble)
				{
					var sTimelineToInsert = elementTimelineToInsert.GetSequenceTimeline(timeline.PropertyName, true);
					InsertKeyFrames(timeline, sTimelineToInsert);
				}
			}
			public override void Visit(StrokeDrawTimeline timeline)
			{
				if (this.Element is ISupportStroke_Ex)
				{
					var sdTimelineToInsert = elementTimelineToInsert.GetStrokeDrawTimeline(true);
					InsertKeyFrames(timeline, sdTimelineToInsert);
				}
			}

			/// <summary>
			/// Motion path keyframes are never applied to a selected element.
			/// </summary>
			public override void Visit(MotionPathTimeline timeline)
			{
			}

			void InsertKeyFrames(KeyFrameTimeline timeline, KeyFrameTimeline timelineToInsert)
			{
				foreach (KeyFrame kf in timeline.KeyFrames)
				{
					var clone = kf.Clone();
					clone.Time += timeShift;
					timelineToInsert.KeyFrames.Add(clone);
				}
			}
		}
	}
}
