using System;

namespace Belrelio.SaaS;

/// <summary>
/// Контейнерный конвертер для <see cref="UserModel"/>
/// </summary>
public class UserModelConverter : ValueConverter<UserModel, ViewModel>
{
    /// <summary>
    /// Получает экземпляр <see cref="UserModel"/> из модельного представления.
    /// </summary>
    /// <param name="value">Исходное значение</param>
    /// <returns>Преобразованное значение</returns>
    public override UserModel Convert(ViewModel value) => value.Container.Resolve<UserModel>();
}
