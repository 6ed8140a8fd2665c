/*
 * Holds the settings shared by transistor symbols: ShowEnvelope (default true) and IsPNP (default
 * false). Both are stored as non-null automated properties keyed by the static keys, and setting
 * either triggers a redraw.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class TransistorBase : CircuitElementBase
{
    public static readonly AutomatedPropertyKey ShowEnvelopePropertyKey = new ();
    public static readonly AutomatedPropertyKey IsPNPPropertyKey = new ();
    
    [AutomatedProperty(DefaultValue = true, IsNotNull = true), UpdatesVisuals]
    public bool ShowEnvelope
    {
        get => (bool)GetValue(ShowEnvelopePropertyKey);
        set => SetValue(ShowEnvelopePropertyKey, value);
    }
    
    [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
    public bool IsPNP
    {
        get => (bool)GetValue(IsPNPPropertyKey);
        set => SetValue(IsPNPPropertyKey, value);
    }
}
