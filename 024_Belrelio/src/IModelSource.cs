using System;

namespace Belrelio
{
    /// <summary>
    /// Interface for IModelSource
    /// </summary>
    public interface IModelSource
    {
        /// <summary>
        /// Model
        /// </summary>
        ViewModel Model { get; set; }
        /// <summary>
        /// Type of Model
        /// </summary>
        Type ModelType { get; }
    }
}
