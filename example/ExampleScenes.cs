/*
 * Builds the kit's three scenes ("UI", "Title" and "Game") in code as GameObject hierarchies and
 * registers each builder with Host under its scene name. Start runs in a fixed order: it creates
 * the input and save services, then the shared configuration assets, then registers the builders,
 * writes saves if needed, and finally loads "UI" and "Title". The builders read the static
 * configurations, and HostServicesInstaller binds the static Input and Saves, so both must be set
 * before any scene loads. Small helpers (Child, Text, Set, Hide) make every object and field
 * assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bewildered;
using Gallenia.SimpleAudioSolution.Emitter;
using Gallenia.SimpleCoroutines;
using Gallenia.SimpleInput;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleLocalization.Unity.Data;
using Gallenia.SimpleSaveSystem.Core;
using Gallenia.SimpleSaveSystem.Core.Save_Game_Data;
using Gallenia.SimpleUiKit.Core.Buttons;
using Gallenia.SimpleUiKit.Core.Installer;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Menu;
using Gallenia.SimpleUiKit.Core.Menu._scripts._main_menu;
using Gallenia.SimpleUiKit.Core.Menu.Transition;
using Gallenia.SimpleUiKit.Core.Notifications;
using Gallenia.SimpleUiKit.Core.Other;
using Gallenia.SimpleUiKit.Core.Save_Slot_Selection;
using Gallenia.SimpleUiKit.Core.Save_Slot_Selection._installer;
using Gallenia.SimpleUiKit.Core.Select.Effects;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Monitor;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Resolution;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Audio;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Controller_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Language;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Max_Fps;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Mouse_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Screen_Mode;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Touch_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host's part: builds the kit's scenes "UI", "Title" and "Game" in code, as a game's scenes
    /// would hold them, and stands in for the installers of the input and save packages.
    /// </summary>
    public static class ExampleScenes
    {
        /// <summary>
        /// Its length bounds the slot indices Start checks (0 to 2), and BuildTitle builds one slot
        /// object per name, in this order.
        /// </summary>
        public static readonly string[] SlotNames = { "Slot 1", "Slot 2", "Slot 3" };

        /// <summary>
        /// Program presses and releases actions on this instance, and HostServicesInstaller binds
        /// the same instance into the UI scene's container, so those presses reach the kit.
        /// </summary>
        public static InputService Input { get; private set; }
        /// <summary>
        /// Start seeds this service, and HostServicesInstaller binds it as ISaveService.
        /// </summary>
        public static JsonFileSaveService Saves { get; private set; }
        /// <summary>
        /// Set in CreateAssets, holding the four settings categories in the order they are declared
        /// there.
        /// </summary>
        public static AllSettings AllSettings { get; private set; }

        /// <summary>
        /// Shared by the menu canvas, menu, settings dialog, save slot screen and deletion dialog,
        /// so all of them animate with the same timing and sounds.
        /// </summary>
        private static SimpleUiElementConfiguration _panelConfiguration;
        /// <summary>
        /// Used only by the panel inside the notification prefab.
        /// </summary>
        private static SimpleUiElementConfiguration _notificationConfiguration;

        /// <summary>
        /// Registers the scenes, writes saves into slots 1 and 3 on the first start, loads "UI" (kept
        /// for the whole run) and "Title", and runs frames until both are loaded.
        /// </summary>
        public static void Start()
        {
            // Created before any scene loads, because HostServicesInstaller binds these exact
            // instances when "UI" is built.
            Input = new InputService();
            Saves = new JsonFileSaveService();
            // Must run before the scenes load, because the builders pass _panelConfiguration and
            // _notificationConfiguration into components and would otherwise pass null.
            CreateAssets();
            // Only the builder is registered here; it runs when Load asks for the scene of that
            // name.
            Host.RegisterScene("UI", BuildUi);
            Host.RegisterScene("Title", BuildTitle);
            Host.RegisterScene("Game", BuildGame);
            // Seeds saves only when none of the indices 0, 1 and 2 has a save. This happens on the
            // first start, and again on any start after all three slots have been emptied.
            if (!Enumerable.Range(0, SlotNames.Length).Any(Saves.Exists))
            {
                // Index 0 is the first slot name. TimeSpan(1, 2, 5, 0) is 1 day, 2 hours and 5
                // minutes, that is 26 hours 5 minutes played.
                Saves.Save(0, new SaveGame { timePlayed = new TimeSpan(1, 2, 5, 0), lastSaveDate = new DateTime(2026, 12, 1, 18, 30, 0) });
                // Index 2 is the third slot, so the second slot stays empty. TimeSpan(3, 7, 0) is
                // 3 hours 7 minutes.
                Saves.Save(2, new SaveGame { timePlayed = new TimeSpan(3, 7, 0), lastSaveDate = new DateTime(2026, 12, 10, 9, 15, 0) });
            }

            Host.SetApplicationInfo("Example Studio", "1.0.0");
            // "UI" loads first and alone, so the services and settings it installs exist before
            // "Title" loads next to it.
            Load("UI");
            // Host.Find("UI") returns the root that BuildUi creates with no parent, so
            // DontDestroyOnLoad can keep the whole UI hierarchy when later scenes are swapped.
            Object.DontDestroyOnLoad(Host.Find("UI"));
            Load("Title");
        }

        /// <summary>
        /// Loads additively, so scenes already loaded stay. It blocks the caller by running Host
        /// frames until the operation reports done.
        /// </summary>
        private static void Load(string sceneName)
        {
            var operation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            while (!operation.isDone)
            {
                Host.RunFrame();
            }
        }

        /// <summary>
        /// Creates the configuration ScriptableObjects in memory. Only the two element
        /// configurations and AllSettings are stored; the localization configuration is not kept in
        /// any field.
        /// </summary>
        private static void CreateAssets()
        {
            // Set returns the instance it was given, so one expression both fills the fields and
            // stores the result. Each tuple pairs a field name with its value.
            _panelConfiguration = Set(ScriptableObject.CreateInstance<SimpleUiElementConfiguration>(),
                ("fadeStartOnFadeIn", 0.05f), ("fadeDuration", 0.25f), ("mappingFunctionTypeFade", MappingFunctionType.EASE_OUT),
                ("bounceRange", 0.02f), ("bounceTime", 0.1f), ("slideRange", 0.1f), ("slideTime", 0.25f),
                ("mappingFunctionTypeSlide", MappingFunctionType.EASE_OUT), ("fadeInSoundEventKey", "ui.panel-in"),
                ("fadeOutSoundEventKey", "ui.panel-out"));
            _notificationConfiguration = Set(ScriptableObject.CreateInstance<SimpleUiElementConfiguration>(),
                ("appearDelay", 0.1f), ("fadeDuration", 0.2f), ("slideRange", 0.5f), ("slideTime", 0.2f),
                ("usePositionInsteadOfAnchors", true),
                ("sizeOverTime", new AnimationCurve(new Keyframe(0, 0.9f), new Keyframe(1, 1))));
            // The localization configuration offers two language ids, EN and DE.
            Set(ScriptableObject.CreateInstance<SimpleLocalizationConfiguration>(), ("languageIds", new List<string> { "EN", "DE" }));

            // One toggle item per axis type other than None, with its id taken from the
            // lower-cased enum name. A value named YAxisControllerInversion, for example, gives id
            // "yaxiscontrollerinversion" and name key "settings.yaxiscontrollerinversion".
            var axisItems = AxisTypes().Select(t => Item(t.ToString().ToLower(), SettingsType.Toggle)).ToList();
            // The order general, display, controls, audio makes audio index 3, which the exclusion
            // after this list relies on. The controls category lists its three speed sliders first
            // and then the axis toggles.
            AllSettings = Set(ScriptableObject.CreateInstance<AllSettings>(), ("settingsCategories", new List<SettingsCategory>
            {
                Category("general", Item("language", SettingsType.SingleSelect), Item("max-fps", SettingsType.SingleSelect)),
                Category("display", Item("active-monitor", SettingsType.SingleSelect),
                    Item("active-resolution", SettingsType.SingleSelect), Item("screen-mode", SettingsType.SingleSelect)),
                Category("controls", new[] { Item("mouse-speed", SettingsType.Slider), Item("controller-speed", SettingsType.Slider),
                    Item("touch-speed", SettingsType.Slider) }.Concat(axisItems).ToArray()),
                Category("audio", Item("music-volume", SettingsType.Slider), Item("effects-volume", SettingsType.Slider))
            }));
            // The audio tab is left out on consoles, which this machine is not.
            AllSettings.settingsCategories[3].excludedRuntimePlatforms.Add(RuntimePlatform.PS4);
        }

        /// <summary>
        /// The name key is built from the category name: "audio", for example, gives
        /// "settings.category.audio". The items array is copied into a list.
        /// </summary>
        private static SettingsCategory Category(string name, params SettingsItem[] items)
        {
            return Set(ScriptableObject.CreateInstance<SettingsCategory>(), ("nameKey", "settings.category." + name),
                ("settingsItems", items.ToList()));
        }

        /// <summary>
        /// The name key is "settings." followed by the id, so "max-fps" gives "settings.max-fps".
        /// The id itself links the item to the setting of that id.
        /// </summary>
        private static SettingsItem Item(string id, SettingsType type)
        {
            return Set(ScriptableObject.CreateInstance<SettingsItem>(), ("id", id), ("settingsType", type), ("nameKey", "settings." + id));
        }

        /// <summary>
        /// Each call yields the enum values in declaration order, skipping None. The settings
        /// items, the inversion defaults and the inversion providers therefore all cover the same
        /// types.
        /// </summary>
        private static IEnumerable<AxisInversionType> AxisTypes()
        {
            return Enum.GetValues<AxisInversionType>().Where(t => t != AxisInversionType.None);
        }

        /// <summary>
        /// The "UI" scene: a root holding the scene context, the installers and the menu key
        /// handlers, with the loading screen, notifications, HUD, menu canvas, settings dialog and
        /// common settings as children.
        /// </summary>
        private static void BuildUi()
        {
            var root = new GameObject("UI");
            root.AddComponent<SceneContext>();
            root.AddComponent<MenuInstaller>();
            root.AddComponent<SettingsInstaller>();
            root.AddComponent<SimpleUiKitInstaller>();
            root.AddComponent<HostServicesInstaller>();
            root.AddComponent<LocalizationService>();
            root.AddComponent<OpenMenuCanvasByKey>();
            root.AddComponent<CloseMenuCanvasByKey>();

            // The loading screen and its icon image start with alpha 0.
            var loadingScreen = Child(root, "Loading Screen");
            Set(loadingScreen.AddComponent<LoadingScreen>(), ("loadingIcon", Child(loadingScreen, "Loading Icon").AddComponent<Image>()));
            Hide(loadingScreen);

            // Shows at most 3 notifications at once, and is set to create test notifications every
            // few seconds.
            var notifications = Child(root, "Notifications").AddComponent<Notifications>();
            Set(notifications, ("notificationPrefab", NotificationPrefab()), ("maxCountAtTheSameTime", 3),
                ("createTestNotificationsEveryFewSeconds", true));

            // The HUD text "Game running" is given an ActiveInScene whose scene name is "Game".
            var hud = Text(root, "Game HUD", "Game running").gameObject;
            Set(hud.AddComponent<ActiveInScene>(), ("sceneName", "Game"));
            // The HUD's pause button.
            hud.AddComponent<Button>().onClick.AddListener(hud.AddComponent<OpenMenuCanvas>().Open);

            // The cursor-lock scene list holds only "Game", so closing the menu while on "Title"
            // does not name a scene to lock for.
            var menuCanvas = Child(root, "Menu Canvas");
            Set(menuCanvas.AddComponent<MenuCanvas>(), ("configuration", _panelConfiguration),
                ("sceneNamesWhenToLockCursorOnClose", new List<string> { "Game" }));
            Hide(menuCanvas);
            // The menu lives inside the hidden canvas and uses the same panel configuration.
            var menu = Child(menuCanvas, "Menu");
            Set(menu.AddComponent<Menu>(), ("configuration", _panelConfiguration));
            var menuButtons = Child(menu, "Menu Buttons");
            menuButtons.AddComponent<MenuButtons>();
            // The buttons are created in this order, so it is also their order among the children
            // of Menu Buttons.
            MenuButton<ContinueMenuAction>(menuButtons, "Continue");
            MenuButton<SettingsMenuAction>(menuButtons, "Settings");
            MenuButton<DiscordMenuAction>(menuButtons, "Discord");
            MenuButton<QuitMenuAction>(menuButtons, "Quit");

            // The settings dialog starts hidden inside the menu canvas. Its tabs come from
            // TabPrefab, and its rows, inside the scroll view, from RowPrefab.
            var settingsDialog = Child(menuCanvas, "Settings Dialog");
            Set(settingsDialog.AddComponent<SettingsDialog>(), ("configuration", _panelConfiguration));
            settingsDialog.AddComponent<CloseSettingsDialog>();
            Hide(settingsDialog);
            Set(Child(settingsDialog, "Tabs").AddComponent<DialogTabs>(), ("tabPrefab", TabPrefab()));
            var scrollView = Child(settingsDialog, "Scroll View");
            scrollView.AddComponent<ScrollRect>();
            Set(Child(scrollView, "Rows").AddComponent<SettingsDialogSelectionList>(), ("settingsEntryPrefab", RowPrefab()),
                ("scrollSpeed", 0.2f));

            // The settings components hang under their own "Settings" child of the UI root.
            BuildCommonSettings(Child(root, "Settings"));
        }

        /// <summary>
        /// The value ranges are: mouse speed 1 to 5, controller speed 1 to 3 and touch speed 0.5 to
        /// 2.
        /// </summary>
        private static void BuildCommonSettings(GameObject settings)
        {
            Child(settings, "Active Monitor").AddComponent<ActiveMonitor>();
            Child(settings, "Active Resolution").AddComponent<ActiveResolution>();
            Child(settings, "Screen Mode").AddComponent<ScreenMode>();
            Set(Child(settings, "Mouse Speed").AddComponent<MouseSpeed>(), ("speedRange", new Vector2(1, 5)));
            Set(Child(settings, "Controller Speed").AddComponent<ControllerSpeed>(), ("speedRange", new Vector2(1, 3)));
            Set(Child(settings, "Touch Speed").AddComponent<TouchSpeed>(), ("speedRange", new Vector2(0.5f, 2)));
            // The two lists pair by index: 30 with "max-fps.30", and -1 with "max-fps.unlimited".
            Set(Child(settings, "Max Fps").AddComponent<MaxFps>(), ("maxFps", new List<int> { 30, 60, 120, -1 }),
                ("nameKeys", new List<string> { "max-fps.30", "max-fps.60", "max-fps.120", "max-fps.unlimited" }));
            var defaults = new UDictionary<AxisInversionType, bool>();
            // Only YAxisControllerInversion defaults to true; every other axis type defaults to
            // false.
            AxisTypes().ToList().ForEach(t => defaults[t] = t == AxisInversionType.YAxisControllerInversion);
            Set(Child(settings, "Axis Inversion").AddComponent<AxisInversion>(), ("defaultValues", defaults));
            // The keys match the audio item ids from CreateAssets, "music-volume" and
            // "effects-volume".
            var groups = new UDictionary<string, AudioMixerGroup>
            {
                ["music-volume"] = new AudioMixerGroup { name = "Music" },
                ["effects-volume"] = new AudioMixerGroup { name = "Effects" }
            };
            Set(Child(settings, "Audio Mixer Groups").AddComponent<AudioMixerGroupsById>(), ("audioMixerGroups", groups));

            // One provider object per setting, each named after what it provides.
            Child(settings, "Language Provider").AddComponent<LanguageProvider>();
            Child(settings, "Active Monitor Provider").AddComponent<ActiveMonitorProvider>();
            Child(settings, "Active Resolution Provider").AddComponent<ActiveResolutionProvider>();
            Child(settings, "Screen Mode Provider").AddComponent<ScreenModeProvider>();
            Child(settings, "Max Fps Provider").AddComponent<MaxFpsProvider>();
            Child(settings, "Mouse Speed Provider").AddComponent<MouseSpeedProvider>();
            Child(settings, "Controller Speed Provider").AddComponent<ControllerSpeedProvider>();
            Child(settings, "Touch Speed Provider").AddComponent<TouchSpeedProvider>();
            // One VolumeProvider per mixer group. The key "music-volume", for example, gives the
            // object "music-volume Provider" with id "music-volume".
            foreach (var id in groups.Keys)
            {
                Set(Child(settings, id + " Provider").AddComponent<VolumeProvider>(), ("id", id));
            }

            // One AxisInversionProvider per axis type, named after the enum value followed by "
            // Provider".
            foreach (var type in AxisTypes())
            {
                Set(Child(settings, type + " Provider").AddComponent<AxisInversionProvider>(), ("axisInversionType", type));
            }
        }

        /// <summary>
        /// The label shows the button's name. TAction is added next to MenuButton and sets what the
        /// button does. The text turns color and an underline child scales on selection.
        /// </summary>
        private static void MenuButton<TAction>(GameObject parent, string name) where TAction : MonoBehaviour, IMenuAction
        {
            var button = Child(parent, name);
            var label = Text(button, name + " Label", name);
            Set(button.AddComponent<MenuButton>(), ("confirmSound", "ui.confirm"), ("selectSoundKey", "ui.select"));
            button.AddComponent<TAction>();
            Set(button.AddComponent<ChangeColorOnSelect>(), ("text", label));
            Set(button.AddComponent<ScaleXOnSelect>(), ("target", Child(button, name + " Underline").transform));
        }

        /// <summary>
        /// The notification root holds NotificationEntry. Its hidden inner panel is the
        /// SimpleUiElement given as animationWrapper, so the panel, not the root, fades and slides.
        /// </summary>
        private static GameObject NotificationPrefab()
        {
            var prefab = Host.Prefab("Notification");
            var wrapper = Child(prefab, "Notification Panel");
            var panel = Set(wrapper.AddComponent<SimpleUiElement>(), ("configuration", _notificationConfiguration));
            Hide(wrapper);
            Set(prefab.AddComponent<NotificationEntry>(), ("title", Text(wrapper, "Title")), ("description", Text(wrapper, "Description")),
                ("animationWrapper", panel), ("progressBar", Child(wrapper, "Progress").AddComponent<Image>().transform));
            return prefab;
        }

        /// <summary>
        /// The same label is passed to DialogTab and to ChangeColorOnSelect, so the tab's text and
        /// its selection color share one object.
        /// </summary>
        private static GameObject TabPrefab()
        {
            var prefab = Host.Prefab("Tab");
            var label = Text(prefab, "Tab Label");
            Set(prefab.AddComponent<DialogTab>(), ("text", label));
            Set(prefab.AddComponent<ChangeColorOnSelect>(), ("text", label));
            return prefab;
        }

        /// <summary>A settings row holding a slider, a single select and a toggle; the row shows one of them.</summary>
        private static GameObject RowPrefab()
        {
            // The name text serves the entry and its color change, and a row marker child scales
            // vertically on selection.
            var prefab = Host.Prefab("Settings Row");
            var name = Text(prefab, "Setting Name");
            Set(prefab.AddComponent<SettingsDialogSelectionEntry>(), ("text", name));
            Set(prefab.AddComponent<ChangeColorOnSelect>(), ("text", name));
            Set(prefab.AddComponent<ScaleYOnSelect>(), ("target", Child(prefab, "Row Marker").transform));

            // The slider keeps its Slider on a child bar and writes its value into the "Slider
            // Value" text.
            var slider = Child(prefab, "Slider");
            Child(slider, "Slider Bar").AddComponent<Slider>();
            Set(slider.AddComponent<SettingsSlider>(), ("text", Text(slider, "Slider Value")));

            // "Option" builds a "Single Select" child with SettingsSingleSelect, and "Toggle"
            // builds a "Toggle" child with SettingsToggle. Each gets a value text and previous and
            // next arrows.
            foreach (var (kind, type) in new[] { ("Option", typeof(SettingsSingleSelect)), ("Toggle", typeof(SettingsToggle)) })
            {
                var picker = Child(prefab, kind == "Option" ? "Single Select" : "Toggle");
                Text(picker, kind + " Value");
                // The component is created from a Type, so its static type is Component, and its
                // fields are set through Host.Set directly.
                var component = picker.AddComponent(type);
                // The arrows call the picker's methods named "Previous" and "Next".
                Host.Set(component, ("previousButton", BorderButton(picker, kind + " Previous", component, "Previous")),
                    ("nextButton", BorderButton(picker, kind + " Next", component, "Next")), ("selectSound", "ui.select"));
            }

            return prefab;
        }

        /// <summary>An arrow whose onClick calls that method of the picker.</summary>
        private static BorderButton BorderButton(GameObject parent, string name, Component picker, string method)
        {
            // Enabled borders have alpha 1 outside and 0.5 inside; disabled borders have 0.3 and
            // 0.1.
            var button = Child(parent, name);
            Set(button.AddComponent<BorderButtonImages>(), ("alphaOuterBorder", 1f), ("alphaInnerBorder", 0.5f),
                ("alphaOuterBorderDisabled", 0.3f), ("alphaInnerBorderDisabled", 0.1f),
                ("outerBorder", Child(button, name + " Outer Border").AddComponent<Image>()),
                ("innerBorder", Child(button, name + " Inner Border").AddComponent<Image>()));
            var borderButton = button.AddComponent<BorderButton>();
            // Binds the named instance method of the picker as a UnityAction.
            // Delegate.CreateDelegate throws ArgumentException if the picker has no parameterless
            // void method of that name.
            borderButton.onClick.AddListener((UnityAction) Delegate.CreateDelegate(typeof(UnityAction), picker, method));
            return borderButton;
        }

        /// <summary>
        /// The "Title" scene: a save slot screen with one slot per name in SlotNames, a hidden
        /// deletion dialog, the company and version texts, and music.
        /// </summary>
        private static void BuildTitle()
        {
            var root = new GameObject("Title");
            root.AddComponent<SceneContext>();
            root.AddComponent<SaveSlotSelectionInstaller>();

            var screen = Child(root, "Save Slot Screen");
            Set(screen.AddComponent<SaveSlotAlphaContainer>(), ("configuration", _panelConfiguration));
            var slots = Child(screen, "Save Slots");
            slots.AddComponent<SaveSlots>();
            foreach (var slotName in SlotNames)
            {
                // Each slot gets add, select and delete buttons, a play time pill with its text,
                // and an updated-at text.
                var slot = Child(slots, slotName);
                var pill = Child(slot, slotName + " Play Time");
                Set(slot.AddComponent<SaveSlot>(), ("saveSlotButtonAdd", SlotButton(slot, slotName, "add")),
                    ("saveSlotButtonSelect", SlotButton(slot, slotName, "select")), ("saveSlotButtonDelete", SlotButton(slot, slotName, "delete")),
                    ("playTimePill", pill), ("playTimeText", Text(pill, slotName + " Play Time Text")),
                    ("saveGameUpdatedAtText", Text(slot, slotName + " Updated At")));
            }

            // The deletion dialog starts hidden and plays "ui.back" and "ui.confirm" for its two
            // choices.
            var dialog = Child(root, "Deletion Dialog");
            Set(dialog.AddComponent<SaveSlotDeletionDialog>(), ("configuration", _panelConfiguration), ("backSoundKey", "ui.back"),
                ("confirmSoundKey", "ui.confirm"), ("headingText", Text(dialog, "Deletion Heading")),
                ("playtimeText", Text(dialog, "Deletion Play Time")), ("updatedAtText", Text(dialog, "Deletion Updated At")));
            Hide(dialog);

            Set(Text(root, "Company").gameObject.AddComponent<Company>(), ("showCopyrightSymbol", true));
            Text(root, "Version").gameObject.AddComponent<Gallenia.SimpleUiKit.Core.Other.Version>();
            // The music object carries VolumeDownOnLoadingStart with a 0.5 s fade out.
            var music = Child(root, "Music");
            music.AddComponent<SoundEmitter>();
            Set(music.AddComponent<VolumeDownOnLoadingStart>(), ("fadeOutDuration", 0.5f));
        }

        /// <summary>Select and add load the slot's save, unload "Title" and load "Game".</summary>
        private static SaveSlotButton SlotButton(GameObject slot, string slotName, string id)
        {
            // The object name is the slot name plus the capitalized id: "Slot 1" and "delete" give
            // "Slot 1 Delete", whose id becomes "slot-1-delete". The label shows the id, here
            // "delete".
            var button = Child(slot, $"{slotName} {char.ToUpper(id[0])}{id.Substring(1)}");
            var label = Text(button, button.name + " Label", id);
            var highlight = Child(button, button.name + " Highlight").AddComponent<CanvasGroup>();
            // Ids are unique, so hovering selects this very button; the word in them decides what it does.
            var saveSlotButton = Set(button.AddComponent<SaveSlotButton>(), ("id", button.name.ToLower().Replace(' ', '-')),
                ("selectSoundKey", "ui.select"), ("scenesToUnload", new List<string> { "Title" }), ("scenesToLoad", new List<string> { "Game" }));
            Set(button.AddComponent<ChangeColorOnSelect>(), ("text", label));
            Set(button.AddComponent<FadeAlphaOnSelect>(), ("target", highlight));
            // Clicks reach SaveSlotButton through the Unity Button's onClick.
            button.AddComponent<Button>().onClick.AddListener(saveSlotButton.OnClick);
            return saveSlotButton;
        }

        /// <summary>
        /// The "Game" scene clears notifications on start and shows a pulsing attention circle and
        /// a pulsing pause hint.
        /// </summary>
        private static void BuildGame()
        {
            var root = new GameObject("Game");
            root.AddComponent<SceneContext>();
            root.AddComponent<ClearNotificationsOnStart>();

            var circle = Child(root, "Attention Circle");
            var anchors = circle.GetComponent<RectTransform>();
            // Anchors from 0.4 to 0.6 on both axes give a centered box of 20% of the parent's
            // width and height.
            anchors.anchorMin = new Vector2(0.4f, 0.4f);
            anchors.anchorMax = new Vector2(0.6f, 0.6f);
            circle.AddComponent<Image>();
            // The alpha falls linearly from 1 to 0 over each pulse of 1 s.
            Set(circle.AddComponent<AttentionCircle>(), ("alphaOverTime", AnimationCurve.Linear(0, 1, 1, 0)),
                ("singlePulseDuration", 1f), ("mappingFunctionTypeForSize", MappingFunctionType.EASE_OUT), ("anchorDiff", 0.1f));
            Text(root, "Pause Hint", "Press Menu to pause").gameObject.AddComponent<RectTransformPulse>();
        }

        /// <summary>
        /// Every built object comes from here, named and parented, so Host.Find and Program's
        /// commands reach it by that name.
        /// </summary>
        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// The text defaults to empty, for labels that the component fills in at run time.
        /// </summary>
        private static TextMeshProUGUI Text(GameObject parent, string name, string text = "")
        {
            var label = Child(parent, name).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        /// <summary>Left hidden, as a game's scene leaves its panels: CanvasGroup alpha 0.</summary>
        private static void Hide(GameObject panel)
        {
            (panel.GetComponent<CanvasGroup>() ?? panel.AddComponent<CanvasGroup>()).alpha = 0f;
        }

        /// <summary>
        /// Keeps the caller's type T on the returned target, so assignments can be nested or
        /// stored. Only Unity objects are accepted.
        /// </summary>
        private static T Set<T>(T target, params (string Field, object Value)[] fields) where T : Object
        {
            return Host.Set(target, fields);
        }

        /// <summary>Stands in for the installers of the input and save packages.</summary>
        private class HostServicesInstaller : MonoInstaller
        {
            /// <summary>
            /// Binds the static Input and Saves as single instances, so Start must assign them
            /// before "UI" is built.
            /// </summary>
            public override void InstallBindings()
            {
                Container.Bind<InputService>().FromInstance(Input).AsSingle();
                Container.Bind<ISaveService>().FromInstance(Saves).AsSingle();
            }
        }
    }
}
