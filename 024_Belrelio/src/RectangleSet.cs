/*
 * Indexes a list of rectangles on a coarse grid so that placement tests can quickly tell whether
 * an axis-aligned segment, optionally widened, overlaps any rectangle not marked as ignored.
 * RebuildData turns the rectangles' expanded edges into sorted x and y coordinate lists, then
 * records in each grid cell the indices of the rectangles covering it. The SetToIgnore overloads
 * fill a per-rectangle ignore flag array. CanPut gathers candidates from the cells a segment
 * touches through ReBuildRects, then tests each one for real intersection. RebuildData must run
 * after Rectangles is set or changed and before any other call, because it allocates the ignore
 * array and the grid.
 */
#region Using Directives
using System.Collections.Generic;
#endregion

namespace Belrelio {
	/// <summary>
	/// 矩形の集まりに対して、矩形を置くことができるかを判定する機能を提供するクラスです。
	/// </summary>
	public class RectangleSet {
		/// <summary>
		/// 四方を取り囲む矩形が正の無限大を示します。
		/// </summary>
		private const int PositiveInf = 1073741822;

		/// <summary>
		/// 四方を取り囲む矩形が負の無限大を示します。
		/// </summary>
		private const int NegativeInf = -1073741823;

		/// <summary>
		/// 詳細データを作成するために、再構築した後に使います。
		/// </summary>
		private int count, setWidth, setHeight, width, height;

		/// <summary>
		/// 各配置経路の探索時に探索を無視するオブジェクトの配列です。
		/// </summary>
		private bool[] ignore;

		/// <summary>
		/// 含まれている矩形の一覧を取得します。
		/// </summary>
		public List<Rectangle2D> Rectangles { get; set; }

		/// <summary>
		/// Xの座標値の昇順にソートされた値を格納するリストです。再構築直後以外は信頼できる値とは限りません。
		/// </summary>
		private List<int> x = new List<int>();

		/// <summary>
		/// Yの座標値の昇順にソートされた値を格納するリストです。再構築直後以外は信頼できる値とは限りません。
		/// </summary>
		private List<int> y = new List<int>();

		/// <summary>
		/// 要素の追加と検索を行いやすい、Xの座標が値の集合です。長さ2の範囲矩形に入っているものを含みます。
		/// </summary>
		private HashSet<int> xSet = new HashSet<int>();

		/// <summary>
		/// 要素の追加と検索を行いやすい、Yの座標が値の集合です。長さ2の範囲矩形に入っているものを含みます。
		/// </summary>
		private HashSet<int> ySet = new HashSet<int>();

		/// <summary>
		/// 任意のXの座標値はセットの中で昇順にソートした時に何番目の数値かを格納し、処理しやすい形に変更する辞書です。
		/// </summary>
		private Dictionary<int, int> xNum = new Dictionary<int, int>();

		/// <summary>
		/// 任意のYの座標値はセットの中で昇順にソートした時に何番目の数値かを格納し、処理しやすい形に変更する辞書です。
		/// </summary>
		private Dictionary<int, int> yNum = new Dictionary<int, int>();

		/// <summary>
		/// 各方向配置を、置くことができるかを探索する時に無視する矩形の集合です。
		/// </summary>
		private readonly HashSet<int> rects = new HashSet<int>();

		/// <summary>
		/// 任意の位置に対して任意の矩形の存在するの可能性を表す格納場所です。
		/// 内部ではⅩの値が昇順に格納され、その次の次元にYの値が昇順に格納され、矩形n番版を表す番号が格納されています。
		/// </summary>
		private List<List<int>> exist = new List<List<int>>();

		/// <summary>
		/// 空の矩形集合を生成します。
		/// </summary>
		public RectangleSet() { }

		/// <summary>
		/// 指定した矩形集合を持つ矩形集合を生成します。
		/// </summary>
		/// <param name="rectangles">含まれている矩形の一覧。</param>
		public RectangleSet(List<Rectangle2D> rectangles) {
			// Stores the list reference itself, so later edits to that list need RebuildData
			// before any query.
			Rectangles = rectangles;
		}

		/// <summary>
		/// 矩形の状態が変更された時に為に、詳細データを再構築します。
		/// </summary>
		public void RebuildData() {
			// Sentinel coordinates at both extremes let the binary searches find a boundary below
			// and above any rectangle edge of moderate size.
			xSet.Clear();
			ySet.Clear();
			xSet.Add(PositiveInf);
			xSet.Add(NegativeInf);
			ySet.Add(PositiveInf);
			ySet.Add(NegativeInf);
			foreach (Rectangle2D rect in Rectangles) {
				// Each edge is pushed one unit outward and rounded. Since Round(Left - 1) is at
				// most Left - 0.5, a stored coordinate always lies strictly below Left, and
				// likewise one lies above Right, so FindLeft and FindRight bracket the rectangle.
				// Example: Left 5 and Right 10 add 4 and 11.
				AddX(rect.Left - 1);
				AddX(rect.Right + 1);
				AddY(rect.Top - 1);
				AddY(rect.Bottom + 1);
			}
			// n distinct coordinates make n - 1 cells per axis, and count is the total number of
			// cells in the flat exist list.
			setWidth = xSet.Count;
			width = setWidth - 1;
			setHeight = ySet.Count;
			height = setHeight - 1;
			count = width * height;
			x.Clear();
			y.Clear();
			x.AddRange(xSet);
			x.Sort();
			y.AddRange(ySet);
			y.Sort();
			xNum.Clear();
			yNum.Clear();
			for (int i = 0; i < x.Count; i++) {
				xNum[x[i]] = i;
			}
			for (int i = 0; i < y.Count; i++) {
				yNum[y[i]] = i;
			}
			// exist is emptied and then refilled with one fresh list per cell.
			exist.Clear();
			for (int i = 0, limit = System.Math.Min(count, exist.Count); i < limit; i++) {
				exist[i].Clear();
			}
			while (exist.Count < count) {
				exist.Add(new List<int>());
			}
			// Each rectangle index is added to every cell between its bracketing coordinates.
			// Trace: with x = [NegativeInf, 4, 11, PositiveInf], width is 3, FindLeft gives 1 and
			// FindRight gives 2, so only column 1, spanning 4 to 11, is marked.
			for (int i = 0; i < Rectangles.Count; i++) {
				Rectangle2D rect = Rectangles[i];
				int leftNum = FindLeft(x, rect.Left), rightNum = FindRight(x, rect.Right);
				int topNum = FindLeft(y, rect.Top), bottomNum = FindRight(y, rect.Bottom);
				for (int j = leftNum; j < rightNum; j++) {
					for (int k = topNum; k < bottomNum; k++) {
						// Cells are flattened row by row: column j plus row k times width.
						exist[j + k * width].Add(i);
					}
				}
			}
			// A fresh all-false array sized to the current list, whose indices match positions in
			// Rectangles.
			ignore = new bool[Rectangles.Count];
		}

		/// <summary>
		/// 配置経路を探索する時に無視する矩形の集合を指定します。
		/// </summary>
		/// <param name="ignoreArray">配置経路を探索する時に無視する矩形を示す番号の配列。</param>
		public void SetToIgnore(params int[] ignoreArray) {
			// Clears earlier flags, so each call replaces the ignored set rather than extending
			// it. An index outside the rectangle list throws.
			for (int i = 0; i < ignore.Length; i++) {
				ignore[i] = false;
			}
			foreach (int id in ignoreArray) {
				ignore[id] = true;
			}
		}

		/// <summary>
		/// 配置経路を探索する時に無視する矩形の集合を指定し、配置が不正にならないためにパスを基に近くの矩形を探索します。
		/// </summary>
		/// <param name="path">矢印の配置経路で、側面が垂直方向もしくは平面方向からまっすぐ伸びているものを仮定しています。</param>
		/// <param name="ignoreArray">配置経路を探索する時に無視する矩形。</param>
		public void SetToIgnore(List<Vector2D> path, params Rectangle2D[] ignoreArray) {
			// Flags the given rectangles first, then also flags every rectangle that any leg of
			// the path overlaps, so CanPut does not report the path's own crossings.
			SetToIgnore(ignoreArray);
			for (int i = 0; i < path.Count - 1; i++) {
				Vector2D startPoint = path[i], endPoint = path[i + 1];
				// Each consecutive pair of points forms one segment rectangle. A path of n points
				// gives n - 1 segments, and fewer than two points flags nothing extra.
				Rectangle2D segm = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
				// Rectangles that are already ignored are skipped. Flags set inside the loop do
				// not disturb it, because the candidates sit in the separate rects set.
				ReBuildRects(segm, ignore);
				foreach (int rect in rects) {
					Rectangle2D inter = segm & Rectangles[rect];
					if (inter.Size != Vector2D.Empty) { // 交差してる。
						ignore[rect] = true;
					}
				}
			}
		}

		/// <summary>
		/// 配置経路を探索する時に無視する矩形の集合を指定します。
		/// </summary>
		/// <param name="ignoreArray">配置経路を探索する時に無視する矩形。</param>
		public void SetToIgnore(params Rectangle2D[] ignoreArray) {
			for (int i = 0; i < ignore.Length; i++) {
				ignore[i] = false;
			}
			// Matching uses the == operator against every entry, so all entries equal to a given
			// rectangle are flagged.
			foreach (Rectangle2D rect in ignoreArray) {
				for (int i = 0; i < Rectangles.Count; i++) {
					if (rect == Rectangles[i]) {
						ignore[i] = true;
					}
				}
			}
		}

		/// <summary>
		/// 配置経路を探索する時に無視する矩形の集合を取得します。
		/// </summary>
		/// <returns>配置経路を探索する時に無視する矩形の集合。</returns>
		public bool[] GetIgnore() {
			// Returns a copy, so the caller can keep a snapshot and later pass it to CanPut as
			// outerIgnore without it changing on further SetToIgnore calls.
			bool[] result = new bool[ignore.Length];
			for (int i = 0; i < ignore.Length; i++) {
				result[i] = ignore[i];
			}
			return result;
		}

		/// <summary>
		/// 矩形の配置経路から探索すべききょくけいを集計します。
		/// </summary>
		/// <param name="segm">配置経路の一部である長方形。</param>
		/// <param name="localIgnore">配置経路を探索する時に無視する矩形。</param>
		private void ReBuildRects(Rectangle2D segm, bool[] localIgnore) {
			// Only the grid cells overlapping the segment are scanned, so distant rectangles never
			// reach the exact test. The result is left in the shared rects field and overwrites
			// any earlier call.
			int leftNum = FindLeft(x, segm.Left), rightNum = FindRight(x, segm.Right);
			int topNum = FindLeft(y, segm.Top), bottomNum = FindRight(y, segm.Bottom);
			rects.Clear();
			for (int j = leftNum; j < rightNum; j++) {
				for (int k = topNum; k < bottomNum; k++) {
					foreach (int rect in exist[j + k * width]) {
						if (!rects.Contains(rect) && !localIgnore[rect]) {
							rects.Add(rect);
						}
					}
				}
			}
		}

		/// <summary>
		/// 方向配置を矩形の集合に置くことができるかどうかを取得します。
		/// </summary>
		/// <param name="start">配置方向を表す長方形の開始点。</param>
		/// <param name="end">配置方向を表す長方形の終了点。</param>
		/// <param name="rectSizeChange">配置してはいけない長方形の幅。</param>
		/// <param name="outerIgnore">配置不可能を確認するために無視する矩形。</param>
		/// <returns>方向を表す長方形を矩形の集合に置くことができれば真。そうでなければ偽。</returns>
		public bool CanPut(Vector2D start, Vector2D end, double rectSizeChange = 0d, bool[] outerIgnore = null) {
			// The segment is enlarged by rectSizeChange on every side before testing, and
			// outerIgnore replaces the stored flags when given.
			Rectangle2D segm = new Rectangle2D(start, end - start).GetPositiveRectangle();
			segm = ReduceRectangle(segm, rectSizeChange);
			ReBuildRects(segm, outerIgnore ?? ignore);
			foreach (int rect in rects) {
				// Grid cells only narrow down the candidates; this exact intersection decides, and
				// the first overlap ends the search.
				Rectangle2D inter = segm & Rectangles[rect];
				if (inter.Size != Vector2D.Empty) { // 交差してる。
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 配置してはいけない長方形の幅を取って、実際配置してはいけない矩形を割り出します。
		/// </summary>
		/// <param name="rect">配置してはいけない矩形。</param>
		/// <param name="rectSizeChange">配置してはいけない長方形の幅。</param>
		/// <returns>配置してはいけない矩形。</returns>
		private static Rectangle2D ReduceRectangle(Rectangle2D rect, double rectSizeChange) {
			// Grows the rectangle by the margin on each side: X 0, Y 0, width 10, height 0 with
			// margin 2 becomes X -2, Y -2, width 14, height 4. A negative margin shrinks it.
			return new Rectangle2D(rect.X - rectSizeChange, rect.Y - rectSizeChange,
				rect.Width + rectSizeChange * 2, rect.Height + rectSizeChange * 2);
		}

		/// <summary>
		/// 指定した値以上の最小の値を持つ要素の位置を探索します。
		/// リストは昇順に配置されているものとして行われます。
		/// </summary>
		/// <param name="list">探索対象の要素。目的通りに動作するためには昇順に並んでいることが前提です。</param>
		/// <param name="u">現在の値。</param>
		/// <returns>最小の値を持つ要素の位置。</returns>
		private int FindLeft(List<int> list, double u) {
			// Finds the last index whose value is below u, with a small tolerance, and returns 0
			// if none is. Example: in [NegativeInf, 4, 11, PositiveInf], u 5 gives 1.
			int left = 0, right = list.Count - 1;
			while (left < right) {
				// Rounding mid up keeps left = mid from looping forever when right is left + 1.
				int mid = (left + right + 1) >> 1;
				if (list[mid] < u - 1e-9) {
					left = mid;
				} else {
					right = mid - 1;
				}
			}
			return left;
		}

		/// <summary>
		/// 指定した値以下の最少の値を持つ要素の位置を探索します。
		/// リストは昇順に配置されているものとして行われます。
		/// </summary>
		/// <param name="list">探索対象の要素。目的通りに動作するためには昇順に並んでいることが前提です。</param>
		/// <param name="u">現在の値。</param>
		/// <returns>最小の値を持つ要素の位置。</returns>
		private int FindRight(List<int> list, double u) {
			// Finds the first index whose value is above u, with a tolerance, and returns the last
			// index if none is. In the same list, u 10 gives 2.
			int left = 0, right = list.Count - 1;
			while (left < right) {
				int mid = (left + right) >> 1;
				if (list[mid] > u + 1e-9) {
					right = mid;
				} else {
					left = mid + 1;
				}
			}
			return left;
		}

		/// <summary>
		/// Xの値のリストに値を追加します。
		/// </summary>
		/// <param name="x">追加する値。</param>
		private void AddX(double x) {
			// Math.Round rounds halves to even by default. The set already ignores duplicates, so
			// the Contains check does not change the result.
			int reduceValue = (int)System.Math.Round(x);
			if (!xSet.Contains(reduceValue)) {
				xSet.Add(reduceValue);
			}
		}

		/// <summary>
		/// Yの値のリストに値を追加します。
		/// </summary>
		/// <param name="y">追加する値。</param>
		private void AddY(double y) {
			int reduceValue = (int)System.Math.Round(y);
			if (!ySet.Contains(reduceValue)) {
				ySet.Add(reduceValue);
			}
		}
	}
}
