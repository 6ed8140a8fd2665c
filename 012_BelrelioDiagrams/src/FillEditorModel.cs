/*
 * Supplies a fill editor with its title, the property path the chosen fill applies to, and the
 * owning designer model. It also provides two palettes, solid and gradient, which are built on
 * first read and then cached in fields.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	public class FillEditorModel
	{
		private List<FillPattern> fills;

		private List<FillPattern> gradientFills;

		public FillEditorModel(string title, string fillPropertyPath, DesignerModel designerModel)
		{
			Title = title;
			FillPropertyPath = fillPropertyPath;
			DesignerModel = designerModel;
		}

		public string Title { get; private set; }

		public DesignerModel DesignerModel { get; private set; }

		public LocalizationService LS { get { return LocalizationService.Current; } }

		public string FillPropertyPath { get; private set; }

		public List<FillPattern> Fills
		{
			get
			{
				if (fills == null)
				{
					fills = new List<FillPattern>();

					// Grayscale ramp from black upward in 0.1 steps. Repeated addition gives
					// 0.9999999999999999 on the last step, which still passes <= 1, so this yields
					// 11 grays.
					for (double i = 0; i <= 1; i += 0.1)
					{
						fills.Add(new SolidFill(new HSVColor(0, 0, i, 1).ToArgb().ToColor()));
					}

					// j takes the values 1 and 0.7 and stops at 0.4. With 18 hues each (0 to 340
					// in steps of 20), this adds 36 coloured fills.
					for (double j = 1; j >= 0.5; j -= 0.3)
					{
						for (int i = 0; i < 360; i += 20)
						{
							fills.Add(new SolidFill(new HSVColor(i, j, 1, 1).ToArgb().ToColor()));
						}
					}
				}

				return fills;
			}
		}

		public List<FillPattern> GradientFills
		{
			get
			{
				if (gradientFills == null)
				{
					gradientFills = new List<FillPattern>();

					for (int i = 0; i < 360; i += 20)
					{
						// Each of the 18 hues gets two vertical gradients that run from a light,
						// low-saturation tone to a darker, more saturated one, giving 36 in all.
						gradientFills.Add(new LinearFill(new HSVColor(i, 0.3, 1, 1).ToArgb().ToColor(), new HSVColor(i, 0.9, 0.8, 1).ToArgb().ToColor(), 90));
						gradientFills.Add(new LinearFill(new HSVColor(i, 0.2, 1, 1).ToArgb().ToColor(), new HSVColor(i, 0.7, 0.9, 1).ToArgb().ToColor(), 90));
					}
				}

				return gradientFills;
			}
		}
	}
}
