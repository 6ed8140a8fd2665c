/*
 * Holds back re-rendering until an update is needed. After the first render, rendering is turned
 * off. An element Invalidated event only marks the presenter dirty, and the next scene Updated
 * event re-renders a dirty presenter once. Assigning a different element re-renders it at once.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace Belrelio.Drawing.Blazor
{
    public abstract class ElementPresenterBase : ComponentBase, IDisposable
    {
        [CascadingParameter] private SvgScene SvgScene { get; set; }
        protected override bool ShouldRender() => _shouldRender;

        bool _shouldRender = true;

        bool _isInvalid = true;
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                SvgScene.Updated += SvgScene_Updated;
            }
            // After any render, further renders are blocked until StateHasReallyChanged turns them
            // back on.
            _shouldRender = false;

        }

        private void SvgScene_Updated(object sender, EventArgs e)
        {
            // Clearing the flag after the request means several invalidations before one scene
            // update cause only one render.
            if (_isInvalid == true)
            {
                StateHasReallyChanged();
                _isInvalid = false;
            }
        }

        /// <summary>
        /// Turns rendering back on and asks for a render only when rendering is currently off, so
        /// repeated calls before the render queue it just once.
        /// </summary>
        protected void StateHasReallyChanged()
        {
            if (!_shouldRender)
            {
                _shouldRender = true;
                StateHasChanged();
            }
        }

        private IDrawingElement? element;

        [Parameter]
        public IDrawingElement? Element 
        {
            get => element;
            set
            {
                // The handler moves from the old element to the new one, so only the current
                // element can mark this presenter dirty.
                if (element != value)
                {
                    if (element != null)
                    {
                        element.Invalidated -= Element_Invalidated;
                    }
                    element = value;
                    if (element != null)
                    {
                        element.Invalidated += Element_Invalidated;
                    }
                    StateHasReallyChanged();
                }
            }
        }

        private void Element_Invalidated(object? sender, InvalidateNotification notification)
        {
            _isInvalid = true;
        }

        public void Dispose()
        {
            SvgScene.Updated -= SvgScene_Updated;
            if (element != null)
            {
                element.Invalidated -= Element_Invalidated;
            }
        }
    }
}
