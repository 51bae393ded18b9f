// The scenes, by build index, made in code as the editor would load them: each object that an
// Inspector field holds is made and named after that field (arrays: name plus index), and an object
// of that name already in the scene is reused.
using System;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// The position in this array is the build index that LoadLevel and LoadScene take. Engine
	/// prints the name on every load, so an index must stay within 0 to 5.
	/// </summary>
	public static readonly string[] Names = { "splash", "menu", "levelMenu", "freeFlyMode", "levelA", "levelB" };

	public static void Build(int index)
	{
		if (index == 0) Splash();
		else if (index <= 2) Menu();
		else Level();
	}

	static void Splash()
	{
		var ads = new GameObject("ads").AddComponent<adInitialize>();
		// Only string fields that the script left null get an ID: "test-" plus the field name. An
		// ID the script sets itself is kept.
		foreach (var f in Fields(ads).Where(f => f.FieldType == typeof(string) && f.GetValue(ads) == null))
			f.SetValue(ads, "test-" + f.Name);
	}

	static void Menu()
	{
		Fill(new GameObject("menu").AddComponent<menuController>(), 5);
		// This runs after Fill, so Obj finds the objects Fill already made under these names and
		// deactivates them, making only those that are missing.
		Hide("loadingImage", "NewImgCar", "cars1", "cars2", "cars3", "cars4");
	}

	static void Level()
	{
		var car = Obj("playercar", "Player");
		car.AddComponent<AudioSource>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<forceTest>();
		Fill(car.AddComponent<test>());
		var shooter = car.AddComponent<myCar>();
		// The bullet is made outside the scene list, so Find, frames and Remove never see it. Only
		// its clones, made by Instantiate, enter the scene.
		shooter.bullet = new GameObject("bullet", false);
		shooter.bullet.AddComponent<bullet>().speed = 40;
		Fill(shooter);
		var muzzle = Obj("muzzle");
		// The muzzle is parented before it is placed, so the position setter stores (0, 0.5, 2) in
		// the car's frame and the muzzle follows the car.
		muzzle.transform.SetParent(car.transform);
		muzzle.transform.position = new Vector3(0, 0.5f, 2);
		Obj("airPlane", "Player");
		foreach (var name in new[] { "race", "brake", "Flight", "instruction", "door", "Base" }) Obj(name);
		Obj("finish").transform.position = new Vector3(0, 0, 500);

		var controller = new GameObject("controller").AddComponent<myPlayController>();
		Fill(controller, 10);
		for (int i = 0; i < 10; i++)
		{
			// Spawn point i stands at x = 100·i and is turned 30·i degrees. For example,
			// spawnPoint2 is at (200, 0, 50), turned 60°.
			controller.spawnPoint[i].position = new Vector3(100 * i, 0, 50);
			controller.spawnPoint[i].eulerAngles = new Vector3(0, 30 * i, 0);
		}
		for (int i = 0; i < 3; i++) Obj("target" + i, "target").transform.position = new Vector3(20 * i, 0, 80);
		Obj("speedUp", "speedUp").transform.position = new Vector3(0, 0, 30);

		var zone = Obj("flyZone", "fly");
		var fly = zone.AddComponent<flyInstructions>();
		// Frames skip this script while it is disabled. Program's send still calls its methods,
		// because Message does not check enabled.
		fly.enabled = false;
		// This is set before Fill, which skips fields that are not null, so the field points at
		// the controller object rather than a new object named playercar.
		fly.playercar = controller.gameObject;
		Fill(fly);
		// Each hint is a child of its button, so hiding the button hides the hint through
		// activeInHierarchy.
		foreach (var button in new[] { fly.flyButton, fly.controlsBtns })
			new GameObject(button.name + "Hint").transform.SetParent(button.transform);

		var walker = new GameObject("character");
		walker.AddComponent<Animator>();
		var walk = walker.AddComponent<myTest>();
		walk.speed = 2;
		Fill(walk);
		walk.target.position = new Vector3(0, 0, 5);
		Fill(new GameObject("sounds").AddComponent<Sounds>());

		Hide("pauseDg", "steeringControls", "flightImg", "tapImg", "loadingTxt");
		Hide(Enumerable.Range(0, 10).Select(i => "levels" + i).ToArray());
		Hide(Enumerable.Range(0, 5).SelectMany(i => new[] { "simpleCar" + i, "flyingCar" + i }).ToArray());
	}

	static FieldInfo[] Fields(object o) => o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

	// Gives each Inspector field of b that is still empty the object named after it.
	static void Fill(MonoBehaviour b, int arrayLength = 0)
	{
		foreach (var f in Fields(b).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(b) == null))
		{
			var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (type != typeof(GameObject) && type != typeof(AudioClip) && !typeof(Component).IsAssignableFrom(type)) continue;
			if (!f.FieldType.IsArray)
			{
				f.SetValue(b, Part(type, f.Name));
				continue;
			}
			var parts = Array.CreateInstance(type, arrayLength);
			for (int i = 0; i < arrayLength; i++) parts.SetValue(Part(type, f.Name + i), i);
			f.SetValue(b, parts);
		}
	}

	static object Part(Type type, string name)
	{
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		var o = Obj(name);
		// A component already on the object is reused, so two fields with the same name and type
		// share one component.
		return type == typeof(GameObject) ? o : o.GetComponent(type) ?? o.AddComponent(type);
	}

	static GameObject Obj(string name, string tag = "Untagged") =>
		Engine.objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name) { tag = tag };

	static void Hide(params string[] names)
	{
		foreach (var name in names) Obj(name).SetActive(false);
	}
}
