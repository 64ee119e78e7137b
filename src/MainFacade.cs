/*
 * Holds a single PureMVC facade, created when the class's statics initialize and reached through
 * instance. Its view, controller and model setup overrides defer to the Facade base.
 */
using PureMVC.Patterns;
using UnityEngine;

public class MainFacade : Facade
{
    private static MainFacade _instance = new MainFacade();

    public static MainFacade instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Private, so _instance is the only MainFacade.
    /// </summary>
    MainFacade()
    {

    }

    protected override void InitializeView()
    {
        base.InitializeView();
    }

    protected override void InitializeController()
    {
        base.InitializeController();
    }

    protected override void InitializeModel()
    {
        base.InitializeModel();
    }

    public void startup()
    {

    }
    public static void LoadingBox(bool show)
    {
    }
}
