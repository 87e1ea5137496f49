/*
 * Singleton MonoBehaviour that drives the app's screens and workout data. Awake publishes the
 * instance. Start then initialises the user profile, loads the workouts from the Workouts text
 * resource, selects the default workout, closes and hides the views and overlays, and enters the
 * splash state. SetState records the new state, resets the fade and hides any alert, and SetView
 * closes the previous view before activating the next. SetDay sends day "4" to the cardio screen
 * and every other day into WorkoutView. OpenOptions saves the calling state so that BackPressed
 * can return to it.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;
using System.Xml;
using System.IO;

public class AppMain : MonoBehaviour
{
    public enum AppState
    {
        Init,
        None,
        SplashScreen,
        MainMenu,
        Days,
        Loading,
        Workout,
        Profile,
        Goals,
        Nutrition,
        Disclaimer,
        Cardio,
        Options
    }

    /// <summary>
    /// Assigned in Awake. Other classes reach the app through this field.
    /// </summary>
    public static AppMain instance = null;
    
    public WorkoutDef workout;
    public List<WorkoutDef> workouts = new List<WorkoutDef>();
    public string day;
    /// <summary>
    /// Null until the first SetState call opens a view.
    /// </summary>
    public View currentView;

    /// <summary>
    /// Cached so that Update can detect a rotation by comparing it with Screen.orientation every
    /// frame.
    /// </summary>
    public ScreenOrientation orientation;
    
    /// <summary>
    /// isLoading treats a null loader as still loading.
    /// </summary>
    public AsyncOperation loader;
    
    public static bool showDebugInfo = false;
    
    /// <summary>
    /// Set by OpenOptions; BackPressed restores it when leaving the Options state.
    /// </summary>
    private AppState optionsReturnState = AppState.MainMenu;

    public AppState currentState;
    
    void Awake()
    {
        instance = this;
    }
    
    void Start()
    {
        orientation = Screen.orientation;
        
        Singleton<UserProfile>.instance.Init();
        
        LoadWorkouts();
        
        SetWorkout("5andhold");

        // Closing these views up front leaves only the splash view active once SetState runs.
        CloseView(DayView.instance);
        CloseView(ProfileView.instance);
        CloseView(GoalView.instance);
        CloseView(NutritionView.instance);
        CloseView(DisclaimerView.instance);
        CloseView(OptionsView.instance);
        CloseView(LoadingDialog.instance);
        LoadingPanel.instance.Hide();
        AlertDialog.instance.Hide();
        AvoCarrot.instance.Hide();
        EmailForm.instance.Hide();
        
        SetState(AppState.SplashScreen);
    }
    
    public void AppBegin()
    {
        // fail silently
        if (Application.genuineCheckAvailable && !Application.genuine)
        {
            // A failed check only logs an analytics event; startup still moves on to the main
            // menu.
            Analytics_Android.LogEvent("failed genuine check");
        }

        SetState(AppState.MainMenu);
        
        // The splash component is destroyed only after SetState has switched away from it, and
        // UnloadUnusedAssets is then asked to free resources nothing references any more.
        Destroy(SplashScreenView.instance);
        
        Resources.UnloadUnusedAssets();
    }
    
    public bool isLoading
    {
        get
        {
            // Reports true while an OBB download is running, while no loader has been assigned, or
            // while the loader has not finished.
            return Android_DownloadObb.loading || loader == null || loader.isDone == false;
        }
    }
    
    public void SetState(AppState newState)
    {
        currentState = newState;
        ScreenFade.instance.SetFade(0);
        AlertDialog.instance.Hide();

        // Init and None have no case here, so they only update currentState and leave the current
        // view open.
        switch (newState)
        {
            case AppState.SplashScreen:
                SetView(SplashScreenView.instance);
                break;

            case AppState.MainMenu:
                SetView(MainMenu.instance);
                break;

            case AppState.Days:
                SetView(DayView.instance);
                break;

            case AppState.Loading:
                SetView(LoadingDialog.instance);
                break;
                
            case AppState.Workout:
                SetView(WorkoutView.instance);
                break;
                
            case AppState.Profile:
                SetView(ProfileView.instance);
                break;
                
            case AppState.Goals:
                SetView(GoalView.instance);
                break;
                
            case AppState.Nutrition:
                SetView(NutritionView.instance);
                break;
                
            case AppState.Disclaimer:
                SetView(DisclaimerView.instance);
                break;

            case AppState.Cardio:
                SetView(CardioView.instance);
                break;

            case AppState.Options:
                SetView(OptionsView.instance);
                break;
        }
    }
    
    void SetView(View view)
    {
        // Unity's bool conversion is false for both null and destroyed objects, so a destroyed
        // view is skipped instead of closed.
        if (currentView)
        {
            CloseView(currentView);
        }
        
        currentView = view;

        if (currentView)
        {
            OpenView(currentView);
        }
    }
    
    void CloseView(View view)
    {
        // The message is broadcast before deactivation because Unity does not deliver messages to
        // inactive objects. OpenView activates first for the same reason.
        view.gameObject.BroadcastMessage("CloseView");
        view.gameObject.SetActiveRecursively(false);
    }
    
    void OpenView(View view)
    {
        view.gameObject.SetActiveRecursively(true);
        view.gameObject.BroadcastMessage("OpenView");
    }

    public void OpenOptions()
    {
        optionsReturnState = this.currentState;
        AppMain.instance.SetState(AppMain.AppState.Options);
    }

    #region Workout
    
    public void SetWorkout(string id)
    {
        // Linear search where the first matching id wins. If nothing matches, the previous workout
        // stays selected and an error is logged.
        foreach (WorkoutDef wdef in workouts)
        {
            if (wdef.id == id)
            {
                workout = wdef;
                return;
            }
        }
        
        Debug.LogError("Unknown workout: " + id);
    }

    public WorkoutDay GetDay(string id)
    {
        if (workout == null)
        {
            Debug.LogError("Can't select day '" + id + " : no workouts loaded");
            return null;
        }

        // Searches only the currently selected workout and returns null when the id is not found.
        foreach (WorkoutDay d in workout.days)
        {
            if (d.id == id)
            {
                return d;
            }
        }
        
        Debug.LogError("Unknown workout: " + id);
        return null;
    }
    
    public void SetDay(string day)
    {
        this.day = day;
        
        // Day "4" opens the cardio screen without starting a workout.
        if (day == "4")
        {
            SetState(AppState.Cardio);

        }
        else
        {
            // The running workout is stopped first. BeginWorkout runs only after SetState has
            // activated WorkoutView and broadcast OpenView.
            WorkoutView.instance.StopWorkout();
            SetState(AppState.Workout);
            WorkoutView.instance.BeginWorkout(day);
        }
    }
    
    public void LoadWorkouts()
    {
        TextAsset text = Resources.Load("Workouts") as TextAsset;
        MemoryStream textStream = new MemoryStream(text.bytes);
        // The resource's raw bytes are parsed as XML. The expected shape is a workouts root
        // element with workout children.
        System.Xml.XmlReader reader = System.Xml.XmlReader.Create(textStream);
        
        XmlDocument doc = new XmlDocument();

        // Any exception during loading or in a WorkoutDef.ParseXML call is logged. Workouts added
        // before the failure stay in the list, and the rest are skipped.
        try
        {
            doc.Load(reader);

            XmlNodeList workoutNodes = doc.SelectNodes("workouts/workout");
            foreach (XmlNode workoutNode in workoutNodes)
            {
                WorkoutDef workout = new WorkoutDef();
                workout.ParseXML(workoutNode);
        
                workouts.Add(workout);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Error loading " + text.name + ":\n" + e);
        }
    }
    
    // debug function
    public void CheckForUnusedAnims()
    {
        // Clip names from the animator are seeded as unused. The indexer assignment below also
        // adds names the animator lacks, such as the empty animname of animset entries, and those
        // are never reported.
        Dictionary<string,bool> usedAnims = new Dictionary<string,bool>();
        
        foreach (AnimationState anim in WorkoutView.instance.bodyAnimator)
        {
            usedAnims.Add(anim.name, false);
        }
        
        foreach (WorkoutDef wd in workouts)
        {
            foreach (WorkoutDay wk in wd.days)
            {
                foreach (AnimationDef ad in wk.animations)
                {
                    usedAnims[ad.animname] = true;
                }
            }
        }
        
        foreach (KeyValuePair<string, bool> e in usedAnims)
        {
            if (!e.Value)
            {
                Debug.Log("Unused anim: " + e.Key);
            }
        }
    }

    #endregion
    
    public void BackPressed()
    {
        if (instance.overlayShown)
        {
            // ignore back button, as we just closed the overlay
            return;
        }
        // Runs on every back press that is not ignored, before any navigation.
        Singleton<UserProfile>.instance.UpdateProfile();
        // Options returns to the screen that opened it, Disclaimer returns to Options, and every
        // other state goes to the main menu.
        if (currentState == AppState.Options)
        {
            SetState(optionsReturnState);
        }
        else if (currentState == AppState.Disclaimer)
        {
            SetState(AppState.Options);
        }
        else
        {
            SetState(AppState.MainMenu);
        }
    }
    
    public bool overlayShown
    {
        get
        {
            // An overlay counts as shown while its panel is enabled.
            return AvoCarrot.instance.panel.enabled || EmailForm.instance.panel.enabled;
        }
    }

    void Update()
    {
        if (orientation != Screen.orientation)
        {
            // The view is notified before the cached orientation is updated and the GUI root rect
            // is refreshed.
            currentView.OnOrientationChanged();
            
            orientation = Screen.orientation;
            Singleton<iGUICode_Evolve>.instance.root.refreshRect();
        }
    }
}
