/*
 * Bridges a Direct2D-rendering WPF control to outside drawing code. Each Render call from the base
 * control is forwarded as a RenderScene event that carries the render target, so subscribers draw
 * straight into it.
 */
using System;
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Alpha = SharpDX.Direct2D1.AlphaMode;
using Device = SharpDX.Direct3D11.Device;
using dxgi = SharpDX.DXGI;
using Pixel = SharpDX.Direct2D1.PixelFormat;
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	public class DXPresenterRenderEventArgs : EventArgs
	{
		public DXPresenterRenderEventArgs(RenderTarget target)
		{
			Target = target;
		}

		public RenderTarget Target { get; }
		public SharpDX.Direct2D1.Factory Factory2D { get; }
	}
	public class DXPresenter : D2dControl
	{
		public event EventHandler<DXPresenterRenderEventArgs> RenderScene;
		public override void Render(RenderTarget target)
		{
			// The null-conditional call skips raising the event when nothing is subscribed. A
			// fresh args object is created on every frame.
			RenderScene?.Invoke(this, new DXPresenterRenderEventArgs(target));
		}

		public void HandleSizeChanged()
		{
		}
	}
}
