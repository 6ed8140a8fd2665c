namespace Belrelio.Core.Mvvm;

/// <summary>
/// Определяет класс, поставляющий текущее название.
/// </summary>
public interface IViewModelWithTitle
{
    /// <summary>
    /// Получает текущий заголовок.
    /// </summary>
    string Title { get; }
}
