using System.Collections.Generic;

namespace Belrelio.Core.Mvvm;

/// <summary>
/// Представляет класс, поставляющий список описаний кнопок.
/// </summary>
public interface IViewModelWithButtons
{
    /// <summary>
    /// Извлекает текущие описания кнопок.
    /// </summary>
    /// <returns>Список описания кнопок.</returns>
    /// <remarks>
    /// Каждый вызов метода может возвращать разные объекты <see cref="ViewModelButtonDescriptor"/>.
    /// </remarks>
    IList<ViewModelButtonDescriptor> GetButtons();
}
