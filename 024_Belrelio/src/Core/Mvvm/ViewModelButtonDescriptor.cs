using System.Windows.Input;

namespace Belrelio.Core.Mvvm;

/// <summary>
/// Описание кнопки ViewModel.
/// </summary>
public record ViewModelButtonDescriptor(string Caption, ICommand Command, bool IsDefault = false);
