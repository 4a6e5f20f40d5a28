using Evmera.AdDebug.Views;
using Evmera.Extensions;
using System;
using System.Collections.Generic;
namespace Evmera.AdDebug
{
    internal class DebugViewController
    {
        private const string VERSION_FORMAT = "v{0}";
        private DebugCanvasView canvasView;
        private List<IDebugViewController> viewControllers;
        private bool isMenuCreated;
        public event Action CloseEvent;
        public DebugViewController()
        {
            this.canvasView = DebugViewManager.DebugCanvasView;
            this.canvasView.PrintVersion(string.Format(VERSION_FORMAT, typeof(DebugViewController).Assembly.GetName().Version));
            this.viewControllers = new List<IDebugViewController>();
            this.viewControllers.Add(new DebugConsoleViewController());
            this.viewControllers.Add(new ImpVizDebugViewController());
            foreach (IDebugViewController viewController in this.viewControllers)
            {
                // every view starts hidden; its menu button shows it
                viewController.Hide();
            }
        }
        public void Show()
        {
            this.canvasView.Show();
            this.canvasView.ClosedEvent += this.OnCanvasClosed;
            if (!this.isMenuCreated)
            {
                // made on the shown canvas: a new button's text is looked up, and only active objects are searched
                this.CreateMenu();
            }
            foreach (IDebugViewController viewController in this.viewControllers)
            {
                if (viewController.IsVisible)
                {
                    viewController.Show();
                }
            }
        }
        public void Hide()
        {
            foreach (IDebugViewController viewController in this.viewControllers)
            {
                if (viewController.IsVisible)
                {
                    viewController.Hide();
                }
            }
            this.canvasView.ClosedEvent -= this.OnCanvasClosed;
            this.canvasView.Hide();
        }
        private void CreateMenu()
        {
            foreach (IDebugViewController viewController in this.viewControllers)
            {
                DebugButton menuButton = DebugViewManager.AddMenuButton(this.canvasView.Header.gameObject, viewController.Name);
                menuButton.onClick.AddListener(() => this.OnMenuButtonClick(viewController, menuButton));
            }
            this.isMenuCreated = true;
        }
        private void OnMenuButtonClick(IDebugViewController viewController, DebugButton menuButton)
        {
            viewController.SwitchVisibility();
            menuButton.SetSelected(viewController.IsVisible);
        }
        private void OnCanvasClosed()
        {
            this.Hide();
            this.CloseEvent.SafeInvoke();
        }
    }
}
