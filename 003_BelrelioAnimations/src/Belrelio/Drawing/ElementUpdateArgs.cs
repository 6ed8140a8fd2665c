/*
 * Carries the inputs for an element update: the drawing processor, the serialization service and
 * the time, all fixed at construction.
 */
namespace Belrelio.Drawing
{
    public class ElementUpdateArgs
    {
        public ElementUpdateArgs(IDrawingProcessor processor, SerializationService serializationService, int time)
        {
            Processor = processor;
            SerializationService = serializationService;
            Time = time;
        }

        public IDrawingProcessor Processor { get; }

        public SerializationService SerializationService { get; }

        /// <summary>
        /// Get-only, like the other two properties, so one instance cannot change between
        /// consumers.
        /// </summary>
        public int Time { get; }
    }
}
