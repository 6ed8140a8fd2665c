using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams {

	/// <summary>
	/// Определяет как контрольная точка Безье будет контролироваться.
	/// </summary>
	public enum BeziergonPointMode {

		/// <summary>
		/// Контрольные точки Безье рассчитываются автоматически соединением предыдущей и следующий контрольной точки для данной точки.
		/// </summary>
		Symmetric,

		/// <summary>
		/// Контрольные точки доступны независимо.
		/// </summary>
		Independent,

		/// <summary>
		/// Контрольные точки доступны независимо, но сохраняют кривизну.
		/// </summary>
		Smooth,

		/// <summary>
		/// Угловая точка: контрольные точки не меняются вслед друг за другом.
		/// </summary>
		Corner
	}


	/// <summary>
	/// Определяет виды контрольных точек Безье.
	/// </summary>
	public enum BeziergonControlPointKind 
	{

		/// <summary>
		/// Предыдущая контрольная точка Безье.
		/// </summary>
		Previous,

		/// <summary>
		/// Следующая контрольная точка Безье.
		/// </summary>
		Next
	}
}
