/*
 * Build first empties the scene with Frames.Clear. It then recreates the scene: each controller,
 * text, camera rig and panel is a new GameObject wired into the others' public fields, and the
 * objects the host needs later go into the static fields. Quests are prefab-marked objects
 * registered with Resources under Stories/<part>/<name>, so they stay outside the scene until they
 * are instantiated. Build must come before Start, which activates the scheduler and runs one
 * frame. After that, Touch plays the part of physics contacts and CurrentQuest picks the first
 * enabled Quest in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: builds the scene as the editor would and registers the quest prefabs. The
// scheduler waits, inactive, for Start.
public static class GameScene
{
	public static GameController game;
	public static QuestController questController;
	public static QuestScheduler scheduler;
	public static GameObject storyPanel;
	public static Avatar avatar;
	public static Sprite icon = new Sprite { name = "Paw" };
	static GameObject markerPrefab;

	public static void Build()
	{
		// Destroys whatever an earlier Build made and drops registered prefabs and pending Invoke
		// calls, so building twice does not leave two sets of controllers.
		Frames.Clear ();
		SceneManager.LoadScene ("Game");
		markerPrefab = Prefab ("Marker");
		// The minimap item sets the sprite on its marker copy through GetComponent<Image>, so the
		// marker prefab needs an Image.
		markerPrefab.AddComponent<Image> ();

		game = Add<GameController> ("GameController");
		game.enemyPrefab = Prefab ("Enemy");
		game.achNotificationText = Add<Text> ("Notification");
		game.tipText = Add<Text> ("Tip");
		UIController ui = game.uiController = Add<UIController> ("UI");
		ui.gameUI = new GameObject ("GameUI");
		ui.questTitleText = Add<Text> ("QuestTitle", ui.gameUI.transform);
		ui.instructionsText = Add<Text> ("Instructions", ui.gameUI.transform);
		game.player = Add<Player> ("Player");
		game.player.gameObject.tag = "Player";
		// Touch passes the player's Collider; without one, null would reach OnTriggerEnter and
		// other.gameObject would throw.
		game.player.gameObject.AddComponent<Collider> ();
		game.player.homePosition = new Vector3 (10, 0, 10);
		game.fadeInfadeOut = Add<FadeInFadeOut> ("Fade");
		game.familyController = Add<FamilyController> ("Family");
		game.familyController.cubPrefab = Prefab ("Cub");
		game.ambushController = Add<AmbushController> ("Ambushes");
		game.ambushController.ambushPrefab = Prefab ("Ambush");
		SoundManager sounds = game.soundManager = Add<SoundManager> ("Sounds");
		sounds.audioSource = sounds.gameObject.AddComponent<AudioSource> ();
		sounds.newQuestSound = new AudioClip { name = "new quest" };
		sounds.questSound = new AudioClip { name = "quest" };
		sounds.storyPart1CompleteSound = new AudioClip { name = "part complete" };

		Camera camera = Add<Camera> ("Main Camera");
		camera.gameObject.tag = "MainCamera";
		KTCamera follow = camera.gameObject.AddComponent<KTCamera> ();
		follow.target = game.player.transform;
		// KTCamera keeps the camera at the player plus this offset: a player at (10, 0, 10) puts
		// it at (10, 4, 4).
		follow.offset = new Vector3 (0, 4, -6);
		SWS.splineMove spline = camera.gameObject.AddComponent<SWS.splineMove> ();
		spline.pathContainer = Add<SWS.PathManager> ("Path");
		spline.pathContainer.waypoints = new[] { new GameObject ("Hill").transform, new GameObject ("Lake").transform };
		spline.pathContainer.waypoints[0].position = new Vector3 (0, 30, 0);
		spline.pathContainer.waypoints[1].position = new Vector3 (40, 20, 40);
		spline.pathContainer.enabled = false;
		camera.gameObject.AddComponent<CameraLookAt> ().target = game.player.transform;
		// Added enabled, then switched off, so its LateUpdate does not turn the camera until a
		// script enables it.
		camera.GetComponent<CameraLookAt> ().enabled = false;

		storyPanel = new GameObject ("StoryPanel");
		// Deactivated before its scripts are added, so StoryController gets no Awake until the
		// panel is activated, as Program does to read its texts.
		storyPanel.SetActive (false);
		StoryController story = storyPanel.AddComponent<StoryController> ();
		story.titleText = Add<Text> ("Title", storyPanel.transform);
		story.lowerTitleText = Add<Text> ("LowerTitle", storyPanel.transform);
		story.bodyText = Add<Text> ("Body", storyPanel.transform);

		GameObject questPanel = new GameObject ("QuestPanel");
		questPanel.SetActive (false);
		questController = questPanel.AddComponent<QuestController> ();
		questController.storyController = story;
		questController.headerText = Add<Text> ("Header", questPanel.transform);
		questController.questTitleText = Add<Text> ("QuestTitle", questPanel.transform);
		questController.questDetailText = Add<Text> ("QuestDetail", questPanel.transform);
		questController.slotsParent = Add<RectTransform> ("Slots", questPanel.transform);
		questController.slotPrefab = Prefab ("QuestSlot").AddComponent<QuestSlot> ();
		questController.slotPrefab.titleText = questController.slotPrefab.gameObject.AddComponent<Text> ();
		questController.ambushEnableStoryNumber = 1;
		questController.ambushEnableQuestIndex = 0;

		avatar = Add<Avatar> ("Avatar");
		avatar.icon = avatar.gameObject.AddComponent<Image> ();
		avatar.iconName = Add<Text> ("Name", avatar.transform);
		avatar.inputField = Add<InputField> ("NameField", avatar.transform);
		avatar.gameObject.SetActive (false);

		// Part 1: a place to reach, two mini quests, the hunt, then a quest placed in the scene.
		AddQuest<RunTimeQuest> (1, 1, "Find CharacterName's den", "CharacterName's den lies past the old tree.");
		RunTimeQuest herbs = AddQuest<RunTimeQuest> (1, 2, "Gather herbs", "Two herbs grow by the rocks.");
		// The herbs are children of the quest prefab, so an instantiated copy gets its own herbs
		// and a miniQuests array pointing at them.
		herbs.miniQuests = new[] { Add<MiniQuest> ("Herb 1", herbs.transform), Add<MiniQuest> ("Herb 2", herbs.transform) };
		AddQuest<RunTimeQuest> (1, 3, "Hunt", "Catch a deer.").type = QuestType.ACTION;
		AddQuest<Quest> (1, 4, "Drink at the river", "The river is to the north.");
		SceneQuest river = Add<SceneQuest> ("River");
		// While disabled, its Start, which calls Init with part 1 and index 3, waits until the
		// scheduler enables it.
		river.enabled = false;
		river.externalStoryNumber = 1;
		river.externalQuestIndex = 3;
		river.miniMapGraphicPrefab = markerPrefab;
		river.miniMapIcon = icon;
		// Part 2
		AddQuest<RunTimeQuest> (2, 1, "Meet your cub", "Your cub waits at the den.");
		AddQuest<RunTimeQuest> (2, 2, "Teach the cub to drink", "Take the cub to the river.");

		GameObject schedulerObject = new GameObject ("QuestScheduler");
		// Kept inactive while its fields are set, so its Awake, run when Start activates the
		// object, already sees questController and sceneQuests.
		schedulerObject.SetActive (false);
		scheduler = schedulerObject.AddComponent<QuestScheduler> ();
		scheduler.questController = questController;
		scheduler.sceneQuests = new[] { river };
	}

	/// <summary>
	/// Makes a prefab-marked quest named Quest_&lt;number&gt; and registers it per part:
	/// AddQuest(1, 2, ...) gives the path Stories/1/Quest_2. Because it is a prefab, none of its
	/// scripts wake until it is instantiated.
	/// </summary>
	public static T AddQuest<T>(int part, int number, string title, string details = "") where T : Quest, new()
	{
		T quest = Prefab ("Quest_" + number).AddComponent<T> ();
		quest.questTitle = title;
		quest.questDescription = details;
		quest.miniMapGraphicPrefab = markerPrefab;
		quest.miniMapIcon = icon;
		Resources.Register ("Stories/" + part + "/" + quest.name, quest.gameObject);
		return quest;
	}

	// The scene starts: QuestScheduler's Awake, then its Start in the first frame.
	public static void Start()
	{
		// Activation runs the scheduler's Awake and OnEnable at once; a run of one deltaTime is
		// exactly one frame, in which every running script not yet started gets its Start.
		scheduler.gameObject.SetActive (true);
		Frames.Run (Time.deltaTime);
	}

	public static Quest CurrentQuest()
	{
		// Prefab quests are not in the scene, so only instantiated or scene quests count; the
		// first enabled one in creation order wins, or null if there is none.
		return Object.FindObjectsOfType<Quest> ().FirstOrDefault (q => q.enabled);
	}

	// What the physics engine reports when the player, or another object, reaches the target.
	public static void Touch(GameObject target, GameObject other = null)
	{
		target.SendMessage ("OnTriggerEnter", (other ?? game.player.gameObject).GetComponent<Collider> ());
	}

	static GameObject Prefab(string name)
	{
		return new GameObject (name) { isPrefab = true };
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		T component = new GameObject (name).AddComponent<T> ();
		component.transform.SetParent (parent);
		return component;
	}
}
