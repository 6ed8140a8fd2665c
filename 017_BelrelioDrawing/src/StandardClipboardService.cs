/*
 * Implements cut, copy, paste, paste-in-place, paste-format, duplicate and delete for drawing
 * elements on top of the base clipboard service. Selected elements are serialized into a
 * ClipboardData string. Copy puts that string on the clipboard, adding a PNG snapshot of the
 * selection when an image renderer is registered. Paste reads the string back, inserts the
 * elements under the root and reselects them. Deletion and paste make their edits inside
 * change-tracker transactions, and CanCopy and CanDelete let per-element design-time behaviours
 * veto these operations.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;
using Belrelio.Collections;
using System;
using System.Collections;
using System.IO;
using Belrelio;

namespace Belrelio.Drawing
{
	public class StandardClipboardService : ClipboardService
	{
		public StandardClipboardService(IContainer container): 
			base(container)
		{
		}

		public override void Delete()
		{ 

			if (SelectionService.Selection.Count > 0)
			{
				// Copied into a list because the selection is cleared before the elements are
				// removed.
				var list = SelectionService.Selection.Cast<IDrawingElement>().ToList();
				
				AddGroupsToDelete(ViewModel.GetRootElement(), list);
				
				
				
				SelectionService.Clear();

				ChangeTracker.BeginTransaction();
					
				foreach (IDrawingElement element in list)
				{
					// Each element is detached from its own parent, so nested selected elements
					// are removed where they sit.
					element.Parent.Elements.Remove(element);
				}

				// Walks the tree after removal, so only elements still in the drawing are told
				// about each deleted element.
				foreach (var el in DrawingTreeUtilities.GetItemsInTree(((ICompositeDrawingElement)ViewModel.GetRootElement()).Elements))
				{
					var beh = Container.Resolve<IDesignTimeBehaviour>(el);

					foreach (var element in list)
					{
						beh.OnElementDeleted(element);
					}
				}

				ChangeTracker.CommitTransaction();
			}


		}

		private void AddGroupsToDelete(ICompositeDrawingElement root, IList<IDrawingElement> elementsToDelete)
		{
		}

		public override void Cut()
		{
			// Serialized before Delete runs, since Delete clears the selection that CopyToString
			// reads.
			ClipboardProvider.SetClipboardString(CopyToString());
			Delete();
		}

		public override void Copy()
		{
			CopyAsync();
		}

		private async void CopyAsync()
		{
			IImageRenderer renderer = Container.ResolveOptional<IImageRenderer>();

			IProjector projector = Container.Resolve<IProjector>();

			// The image is produced only when a renderer is registered, something is selected, the
			// selection holds drawing elements and a view exists; otherwise only the serialized
			// text goes to the clipboard.
			if (renderer != null && SelectionService.Selection.Count > 0 && SelectionService.IsAssignable(typeof(IDrawingElement)) && ViewModel.DrawingView != null)
			{
				// Union of the selected elements' visual bounds, enlarged by a margin of 10.
				var bounds = Rectangle2D.UnionAll(SelectionService.Selection.OfType<IDrawingElement>()
					.Select(e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext)))
					.Inflate(10);

				double scale = 1.0;
				// Small selections are scaled up so the shorter side reaches 100: bounds of 50 by
				// 200 give scale 2, which renders at 192 DPI into a 100 by 400 pixel image.
				if (bounds.Width < 100 || bounds.Height < 100)
				{
					scale = 100 / Math.Min(bounds.Width, bounds.Height);
				}

				MemoryStream memStream = new MemoryStream();
				await renderer.RenderImage(context =>
				{
					// Moves the bounds' corner to the origin so the selection lands inside the
					// image; the filter passed to Draw limits drawing to the selected elements.
					context.StartTransform(AffineTransform.CreateTranslateTransform(-bounds.Location));

					projector.Draw(ViewModel.GetRootElement(), context, e => SelectionService.Selection.Contains(e), false);

					context.EndTransform();
				}, memStream, BitmapFormat.Png, 96 * scale, (int)(bounds.Width * scale), (int)(bounds.Height * scale), false);

				ClipboardProvider.SetClipboardString(CopyToString(), new ClipboardImageSource(memStream.ToArray()));
			}
			else
			{
				ClipboardProvider.SetClipboardString(CopyToString());
			}
		}

		private string CopyToString()
		{
			if (SelectionService.Selection.Count > 0)
			{
				ClipboardData data = new ClipboardData();

				foreach (IDrawingElement element in SelectionService.Selection)
				{
					data.Elements.Add(element);
				}

				return SerializationService.WriteToString(data);
			}
			else
			{
				// PasteFromString treats an empty string as nothing to paste.
				return string.Empty;
			}
		}

		public override void Paste()
		{
			PasteAsync(false);
		}

		private async void PasteAsync(bool insertInplace)
		{
			// Object data is deserialized and inserted, text and pictures become new elements, and
			// any other data type is ignored.
			switch (ClipboardProvider.GetDataType())
			{
				case ClipboardDataType.Text:
					string text = await ClipboardProvider.GetText();
					PasteText(text);
					break;
				case ClipboardDataType.Picture:
					byte[] picture = await ClipboardProvider.GetPicture();
					PastePicture(picture);
					break;
				case ClipboardDataType.Objects:
					string data = await ClipboardProvider.GetClipboardString();
					PasteFromString(data, insertInplace, Vector2D.Empty);

					break;
			}
		}

		private void PasteText(string text)
		{
			Vector2D pos = ViewModel.ToModel(ViewModel.ClientSize / 2);
			// A 200 by 100 box centred on the model point at the middle of the view.
			Rectangle2D bounds = new Rectangle2D(pos - new Vector2D(100, 50), new Vector2D(200, 100));
			var insSvc = Container.Resolve<IInsertService>();
			var el = insSvc.CreateText(text, bounds);

			insSvc.InsertElement(el);
		}

		private void PastePicture(byte[] data)
		{
			Vector2D pos = ViewModel.ToModel(ViewModel.ClientSize / 2);
			Rectangle2D bounds = new Rectangle2D(pos - new Vector2D(100, 50), new Vector2D(200, 100));

			var insSvc = Container.Resolve<IInsertService>();
			var pic = insSvc.CreatePicture(data, bounds);

			insSvc.InsertElement(pic);


		}

		public override void PasteInPlace()
		{
			PasteAsync(true);
		}

		private void PasteFromString(string data, bool insertInPlace, Vector2D offset)
		{
			try
			{
				if (!string.IsNullOrEmpty(data))
				{
					// Anything that does not deserialize to ClipboardData is ignored.
					ClipboardData cbData = SerializationService.ReadFromString(data) as ClipboardData;
					if (cbData != null)
					{

						using (ChangeTracker.BeginTransaction())
						{
							foreach (IDrawingElement element in cbData.Elements)
							{
								DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), element);
							}

							var off = offset;

							// Unless the paste is in place, the pasted group is moved so the
							// centre of its bounds meets the view centre: a view centre of
							// (400,300) and a bounds centre of (100,100) give an offset of
							// (300,200).
							if (!insertInPlace)
							{
								var projector = Container.Resolve<IProjector>();
								Vector2D p = ViewModel.ToModel(ViewModel.ClientSize / 2);
								var bounds =
									Rectangle2D.UnionAll(cbData.Elements.Select(e => projector.GetVisualBounds(e, ViewModel.DrawingView.HitTestContext)));


								off += p - bounds.Center;
							}
							
							// A zero offset skips the moves, which is what happens for in-place
							// paste and Duplicate.
							if (off != Vector2D.Empty)
							{
								foreach (IDrawingElement element in cbData.Elements)
								{
									Container.Resolve<ITransformer>(element).Move(off);
								}
							}
						}


						// The pasted elements replace the selection once the transaction has
						// ended.
						SelectionService.SelectMany(cbData.Elements, SelectionMode.Replace);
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

		private async void PasteFormatAsync()
		{
			try
			{
				string str = await ClipboardProvider.GetClipboardString();
				if (!string.IsNullOrEmpty(str))
				{
					ClipboardData cbData = SerializationService.ReadFromString(str) as ClipboardData;
					// Only the first clipboard element's style is used, and only when that element
					// is StyledAutomated and the selection is assignable to StyledAutomated.
					if (cbData != null && cbData.Elements.Count > 0 && cbData.Elements[0] is StyledAutomated && SelectionService.IsAssignable(typeof(StyledAutomated)))
					{
						using (ChangeTracker.BeginTransaction())
						{
							foreach (StyledAutomated item in SelectionService.Selection)
							{
								StyleHelper.CopyStyle((StyledAutomated)cbData.Elements[0], item);
							}

						}
					}
				}
			}
			catch
			{
				
			}
		}

		public override void Duplicate(double delta = 20)
		{
			// Serializes the selection and pastes it back in place, creating copies at the same
			// position.
			PasteFromString(CopyToString(), true, Vector2D.Empty);
		}


		public override bool CanCopy()
		{
			// An empty selection passes; the result is false if any element's own behaviour or its
			// parent's behaviour refuses.
			foreach (IDrawingElement el in SelectionService.Selection)
			{
				if (!Container.Resolve<IDesignTimeBehaviour>(el).CanBeCopied())
				{
					return false;
				}
				else if (el.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(el.Parent).CanChildBeCopied())
				{
					return false;
				}
			}

			return true;
		}


		public override bool CanDelete()
		{
			// Same veto rule as CanCopy, using the deletion checks.
			foreach (IDrawingElement el in SelectionService.Selection)
			{
				if (!Container.Resolve<IDesignTimeBehaviour>(el).CanBeDeleted())
				{
					return false;
				}
				else if (el.Parent != null && !Container.Resolve<IDesignTimeBehaviour>(el.Parent).CanChildBeDeleted())
				{
					return false;
				}
			}

			return true;
		}
	}
}
