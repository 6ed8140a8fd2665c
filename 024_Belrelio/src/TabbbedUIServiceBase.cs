/*
 * Manages navigation models shown as document tabs, tool tabs and modal child windows. Each view
 * and model is built from a ModelLink through the router and the container. The current tab drives
 * the browser: its state becomes the host navigation fragment and its title becomes part of the
 * page title. Fragment changes made by the host come back through Navigate, and a flag keeps the
 * service's own updates from looping. Navigate reuses a tab whose model matches the link unless a
 * new instance is requested; otherwise it inserts a new tab. ActualClose removes the dialog or tab
 * and disposes its model.
 */
namespace Belrelio
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Browser;
  using System.Windows.Controls;
  using System.Windows.Interop;

  #region Tabbed UI Service base

  public abstract class TabbbedUIServiceBase : Observable, IUIService
  {
    public TabbbedUIServiceBase(IContainer container, NavigationRouter router, bool enableBrowserState, bool enableBrowserTitle)
    {
      Container = container;
      Router = router;
      EnableBrowserState = enableBrowserState;
      EnableBrowserTitle = enableBrowserTitle;

      // The service listens for host navigation state changes only when browser state is enabled.
      if (enableBrowserState)
        Application.Current.Host.NavigationStateChanged += Host_NavigationStateChanged;
    }

    private void Host_NavigationStateChanged(object sender, NavigationStateChangedEventArgs e)
    {
      // Changes caused by UpdateBrowserState itself happen while navigating is set, so they are
      // ignored here instead of navigating again.
      if (!navigating)
        Navigate(e.NewNavigationState);
    }


    public string Title { get; set; }

    public ModelLink DefaultState { get; set; }

    public IContainer Container { get; private set; }

    public NavigationRouter Router { get; private set; }

    public bool SupportTabsPreviews { get; set; }

    
    ObservableCollection<WindowTab> tabs = new ObservableCollection<WindowTab>();

    public ObservableCollection<WindowTab> Tabs
    {
      get
      {
        return tabs;
      }
    }

    WindowTab currentTab;

    public WindowTab CurrentTab
    {
      get
      {
        return currentTab;
      }
      set
      {
        // The old tab is unhooked, its preview captured and its model deactivated before the new
        // tab is hooked and activated. As a result, events from the outgoing model no longer
        // refresh the browser.
        if (currentTab != value)
        {
          if (currentTab != null)
          {
            currentTab.Model.StateChanged -= Model_StateChanged;
            currentTab.Model.PropertyChanged -= Model_PropertyChanged;

            if (SupportTabsPreviews)
              currentTab.UpdatePreview();
          }

          if (currentTab != null)
            currentTab.Model.Deactivate();

          currentTab = value;

          if (currentTab != null)
          {
            currentTab.Model.StateChanged += Model_StateChanged;
            currentTab.Model.PropertyChanged += Model_PropertyChanged;
          }

          if (currentTab != null)
            currentTab.Model.Activate();

          // Refreshes the browser fragment and title for the new tab, or clears them when there is
          // no tab.
          UpdateBrowserState();

          RaisePropertyChanged("CurrentTab");
          RaisePropertyChanged("CurrentModel");
        }
      }
    }

    public NavigationModel CurrentModel
    {
      get
      {
        if (CurrentTab == null)
          return null;

        return CurrentTab.Model;
      }
    }

    void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // A title change refreshes the whole browser state, fragment included, not just the page
      // title.
      if (e.PropertyName == "Title")
        UpdateBrowserState();
    }

    ObservableCollection<WindowTab> toolTabs = new ObservableCollection<WindowTab>();

    public ObservableCollection<WindowTab> ToolTabs
    {
      get
      {
        return toolTabs;
      }
    }

    WindowTab currentToolTab;

    public WindowTab CurrentToolTab
    {
      get
      {
        return currentToolTab;
      }
      set
      {
        if (currentToolTab != value)
        {
          currentToolTab = value;
          RaisePropertyChanged("CurrentToolTab");
        }
      }
    }



    

    void Model_StateChanged(object sender, EventArgs e)
    {
      UpdateBrowserState();
    }

    public bool EnableBrowserState { get; private set; }

    public bool EnableBrowserTitle { get; private set; }

    private bool navigating = false;

    /// <summary>
    /// navigating stays true during the assignment, so the NavigationStateChanged it raises is
    /// ignored. With no current tab the fragment is emptied. For example, a model title of Draft
    /// and a service Title of App give the page title "Draft - App".
    /// </summary>
    private void UpdateBrowserState()
    {
      if (EnableBrowserState)
      {
        navigating = true;
        if (CurrentTab != null)
          Application.Current.Host.NavigationState = Router.GetUrl(currentTab.Model.GetState());
        else
          Application.Current.Host.NavigationState = "";
        navigating = false;
      }

      if (EnableBrowserTitle && HtmlPage.IsEnabled)
      {
        if (CurrentTab != null)
          HtmlPage.Document.SetProperty("title", currentTab.Model.Title + " - " + Title);
        else
          HtmlPage.Document.SetProperty("title", Title);
      }
    }

    public void Navigate(string url)
    {
      // An empty fragment falls back to DefaultState. When the router yields no link, a message is
      // shown and the fragment is rewritten from the current tab.
      var link = string.IsNullOrEmpty(url) ? DefaultState : Router.GetLink(url);

      if (link != null)
      {
        Navigate(link);
      }
      else
      {
        ShowMessage("Bad url");
        UpdateBrowserState();
      }
    }

    public void Navigate(ModelLink link)
    {
      Navigate(link, false);
    }

    public void Navigate(ModelLink link, bool newInstance)
    {


      // The first tab whose model matches the link is reused: it navigates in place and becomes
      // current.
      if (!newInstance)
      {
        foreach (WindowTab tab in Tabs)
        {
          if (tab.Model.Match(link))
          {
            tab.Model.Navigate(link);
            CurrentTab = tab;
            navigating = false;
            return;
          }
        }
      }

      WindowTab newTab = CreateWindowTab(link);

      if (CurrentTab == null)
      {
        Tabs.Add(newTab);

      }
      else
      {
        // New tabs go right after the current one. For example, with tabs A, B, C and B current,
        // the new tab lands at index 2, between B and C.
        int currentIndex = Tabs.IndexOf(CurrentTab);

        Tabs.Insert(currentIndex + 1, newTab);
      }

      CurrentTab = newTab;
    }


    /// <summary>
    /// Tool tabs always reuse a matching tab. Switching them never touches the browser state,
    /// because CurrentToolTab only raises a property change.
    /// </summary>
    public void ShowTool(ModelLink link)
    {
      foreach (WindowTab tab in ToolTabs)
      {
        if (tab.Model.Match(link))
        {
          tab.Model.Navigate(link);
          CurrentToolTab = tab;
          return;
        }
      }


      WindowTab newTab = CreateWindowTab(link);

      if (CurrentToolTab == null)
      {
        ToolTabs.Add(newTab);

      }
      else
      {
        int currentIndex = ToolTabs.IndexOf(CurrentToolTab);

        ToolTabs.Insert(currentIndex + 1, newTab);
      }

      CurrentToolTab = newTab;
    }

    private WindowTab CreateWindowTab(ModelLink link)
    {
      // The view is built first so the container can inject a model for the link into it.
      var view = Router.CreateControl(link, Container);
      var model = ViewInjector.InjectModel(Container, view, link);
      return new WindowTab(model, view);

    }

    public IOperationResult<object> ShowModal(ModelLink link)
    {
      return ShowModal<object>(link);
    }

    /// <summary>
    /// Returns at once with a pending result. The model's Closed event completes it with
    /// ModalResult cast to T, and that cast throws if the type does not match. Registering the
    /// model in windows lets ActualClose close the dialog instead of searching Tabs.
    /// </summary>
    public IOperationResult<T> ShowModal<T>(ModelLink link)
    {
      var result = new AsyncOperationResult<T>();
      var tab = CreateWindowTab(link);

      tab.Model.Activate();

      tab.Model.Closed += (object sender, EventArgs e) =>
      {
        result.OnReturn((T)tab.Model.ModalResult);
      };

      ChildWindow newWindow = CreateChildWindow(tab);

      windows.Add(tab.Model, newWindow);

      newWindow.Show();
      FocusHelper.SetFocusAsync(tab.Control);
      return result;
    }

    /// <summary>
    /// Override to customise the dialog. The default binds the window title to the model and hides
    /// the close button, so closing goes through the model.
    /// </summary>
    protected virtual ChildWindow CreateChildWindow(WindowTab tab)
    {
      ChildWindow newWindow = new ChildWindow();

      newWindow.SetBinding(ChildWindow.TitleProperty, new System.Windows.Data.Binding("Title") { Source = tab.Model });
      newWindow.Content = tab.Control;
      newWindow.HasCloseButton = false;

      return newWindow;
    }

    /// <summary>
    /// Models shown in child windows; ActualClose uses this to tell dialogs from tabs.
    /// </summary>
    Dictionary<NavigationModel, ChildWindow> windows = new Dictionary<NavigationModel, ChildWindow>();
    /// <summary>
    /// Open progress dialogs in the order shown. HideProgress closes the latest one, so show and
    /// hide calls nest like a stack; calling it with none open throws on index -1.
    /// </summary>
    List<WindowTab> progressWindows = new List<WindowTab>();

    public virtual void ShowProgress(string message)
    {
      var link = new ProgressModel.Link() { Message = message };
      var tab = CreateWindowTab(link);
      tab.Model.Activate();

      ChildWindow newWindow = CreateChildWindow(tab);
      windows.Add(tab.Model, newWindow);


      newWindow.Show();
      progressWindows.Add(tab);
    }

    public virtual void HideProgress()
    {
      var p = progressWindows[progressWindows.Count - 1];
      p.Model.Close();
      progressWindows.Remove(p);
    }

    public void ActualClose(NavigationModel model)
    {
      ChildWindow win;
      // A dialog model is deactivated and its window closed. Otherwise the model's tab is removed,
      // and if it was current, a neighbouring tab takes over.
      if (windows.TryGetValue(model, out win))
      {
        model.Deactivate();
        win.Close();
        windows.Remove(model);
      }
      else
      {
        foreach (WindowTab tab in Tabs)
        {
          if (tab.Model == model)
          {
            if (tab == CurrentTab)
            {
              WindowTab newCurrentTab = null;

              if (Tabs.Count > 1)
              {
                int index = Tabs.IndexOf(tab);


                // The left neighbour is preferred. For example, in tabs A, B, C, closing current A
                // selects B, and closing current C also selects B. Closing the only tab leaves no
                // current tab.
                if (index == 0)
                  newCurrentTab = Tabs[1];
                else
                  newCurrentTab = Tabs[index - 1];
              }


              CurrentTab = newCurrentTab;
            }

            Tabs.Remove(tab);

            break;
          }
        }
      }



      // The model is disposed in every case, even when it was found in neither windows nor Tabs.
      model.Dispose();
    }

    public void ShowMessage(string message)
    {
      MessageBox.Show(message, "Grapholite", MessageBoxButton.OK);
    }

    public bool Confirm(string message)
    {
      return MessageBox.Show(message, "Confirm", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
    }
    public void Dispose()
    {
      foreach (var tab in Tabs)
        tab.Model.Dispose();
    }
  }

  #endregion
}
