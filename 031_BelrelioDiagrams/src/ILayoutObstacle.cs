namespace Belrelio.Diagrams {

	/// <summary>
	/// Обозначает преграду для маршрутизации.
	/// </summary>
	public interface ILayoutObstacle {
		/// <summary>
		/// When true, routing steers connections around this element.
		/// </summary>
		bool IsLayoutObstacle { get; set; }
	}
}
