using Belrelio.Dispatch;

namespace Belrelio
{
    /// <summary>
    /// Provides communications between NavigationModels 
    /// </summary>
    public interface IUIService
    {
        /// <summary>
        /// Makes navigation to the model, specified by its link
        /// </summary>
        /// <param name="link">Model link</param>
        void Navigate(ModelLink link);

        /// <summary>
        /// Makes navigation to the model, specified by its link. Allow to control, if new model need to be created.
        /// </summary>
        /// <param name="link">Model link</param>
        /// <param name="newInstance">true if new model need to be created. false if model, based on the link.Key, should be activated</param>
        void Navigate(ModelLink link, bool newInstance);

        /// <summary>
        /// Отображает индикатор процесса с текстом message
        /// </summary>
        /// <param name="message">Текст отображаемый рядом с индикатором процесса</param>
        void ShowProgress(string message);

        /// <summary>
        /// Скрывает индикатор процесса 
        /// </summary>
        void HideProgress();
        
        /// <summary>
        /// Отображает сообщение message
        /// </summary>
        /// <param name="message">Текст отображаемый в сообщении</param>
        void ShowMessage(string message);

        /// <summary>
        /// Отображает запрос пользователю с текстом message и кнопками "Да" и "Нет"
        /// </summary>
        /// <param name="message">Текст отображаемый в запросе</param>
        bool Confirm(string message);

        /// <summary>
        /// The model that is active at present.
        /// </summary>
        NavigationModel CurrentModel { get; }

        /// <summary>
        /// Makes actual close of the model. Should be called from the model's CanClose event
        /// </summary>
        /// <param name="model"> Model to close </param>
        void ActualClose(NavigationModel model);

        /// <summary>
        /// Opens the linked model modally. The returned result reports its value when the dialog
        /// ends.
        /// </summary>
        IOperationResult<object> ShowModal(ModelLink link);
        IOperationResult<T> ShowModal<T>(ModelLink link);

        /// <summary>
        /// Opens the linked model as a tool rather than through navigation.
        /// </summary>
        void ShowTool(ModelLink link);

        void Dispose(); 
    }
}
