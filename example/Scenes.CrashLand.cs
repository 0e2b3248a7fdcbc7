using UnityEngine;

static partial class Scenes {

	// The crash: the lander comes down from height 15 onto ground drawn into a 512 by 512 texture, digs it up and
	// wrecks what stands on it; crew members blast it up again while they last, and the round ends in HighFive or Shop.
	static void CrashLand() {
		Camera camera = MainCamera(2.5f, 0, 15);
		// Built inactive: the lander activates it at the end and fades out with it.
		Fader fader = Basics();
		fader.gameObject.active = false;

		GameObject lander = Obj("CrashLander", 0, 15, -0.1f);
		lander.AddComponent<Sprite>();
		CrashLander crash = lander.AddComponent<CrashLander>();
		crash.faderBlack = fader;
		crash.flame = Obj("Flame", 0, -0.2f, 0, lander.transform);
		crash.sparkleEmitter = Emitter("Sparkles");
		crash.flameEmitter = Emitter("FlameEmitter");
		crash.explosionEmitter = Emitter("Explosions");
		crash.emitter = Emitter("Trail");
		crash.bubbleEmitter = Emitter("Bubbles");
		crash.goreExplosion = Emitter("Gore");
		crash.smokeExplosion = Emitter("Smoke");
		crash.vegetationExplosion = Emitter("Leaves");
		crash.dirtEmitterBrown = Emitter("Dirt");
		crash.ashParticles = Emitter("Ash");
		crash.snowParticles = Emitter("Snow");
		crash.explosionSounds = Clips("explosion");
		crash.gibSounds = Clips("gib");
		crash.deathSounds = Clips("death");
		crash.bonusSounds = Clips("bonus");
		crash.hitSounds = Clips("hit");
		crash.swooshSound = Clips("swoosh")[0];
		crash.grindSound = Clips("grind")[0];

		FollowCamera follow = camera.gameObject.AddComponent<FollowCamera>();
		follow.target = lander.transform;
		follow.endOrtho = 2.5f;
		crash.followCamera = follow;

		// The ground: 12 by 12 units showing the texture the lander draws and digs.
		GameObject ground = Obj("Ground", 0, 0, -1);
		ground.transform.localScale = new Vector3(12, 12, 1);
		crash.groundTextureProcedural = new Texture2D(512, 512);
		ground.AddComponent<MeshRenderer>().material.mainTexture = crash.groundTextureProcedural;
		crash.groundTransform = ground.transform;
		GameObject seas = Obj("Seas", 0, -3.5f, 0.56f);
		seas.AddComponent<Sprite>();
		crash.seasObject = seas;

		// Backgrounds: three layers scrolling with the camera, each with four biome overlays that fade in over it.
		Renderer sky = CrashLayer("Sky", 0.1f, 30, camera.transform);
		Renderer mountains = CrashLayer("Mountains", 0.3f, 25, camera.transform);
		Renderer mountains2 = CrashLayer("Mountains2", 0.6f, 20, camera.transform);
		crash.skyRed = CrashSky("SkyRed", sky);
		crash.mountainsRed = CrashSky("MountainsRed", mountains);
		crash.mountains2Red = CrashSky("Mountains2Red", mountains2);
		crash.skyMountains = CrashSky("SkyMountains", sky);
		crash.mountainsMountains = CrashSky("MountainsMountains", mountains);
		crash.mountains2Mountains = CrashSky("Mountains2Mountains", mountains2);
		crash.skyDesert = CrashSky("SkyDesert", sky);
		crash.mountainsDesert = CrashSky("MountainsDesert", mountains);
		crash.mountains2Desert = CrashSky("Mountains2Desert", mountains2);
		crash.skyTropical = CrashSky("SkyTropical", sky);
		crash.mountainsTropical = CrashSky("MountainsTropical", mountains);
		crash.mountains2Tropical = CrashSky("Mountains2Tropical", mountains2);

		// Built active: it hides itself until the lander's wreck jumps out of the crater.
		GameObject fake = Obj("FakeLander");
		fake.AddComponent<Sprite>();
		crash.fakeLander = fake.AddComponent<JumpOut>();

		// On screen: the bros' bubbles and the two labels ride with the camera.
		crash.speech1 = CrashText("Speech1", -0.6f, 0.6f, camera.transform).AddComponent<SpeechBubbleInGame>();
		crash.speech2 = CrashText("Speech2", 0.6f, 0.6f, camera.transform).AddComponent<SpeechBubbleInGame>();
		crash.infoText = CrashText("InfoText", 0, 1.8f, camera.transform).AddComponent<InfoText>();
		crash.bonusInfo = CrashText("BonusInfo", 0, 1.4f, camera.transform).AddComponent<InfoText>();

		// Prefabs.
		GameObject crew = Obj("Crew");
		crew.AddComponent<Sprite>();
		crash.alien1 = Prefab(crew.AddComponent<JumpOut>());
		GameObject bonus = Obj("BonusText");
		Text(bonus);
		crash.bonusText = Prefab(bonus.AddComponent<BonusText>());
		crash.foamWhite = CrashFoam("FoamWhite");
		crash.foamBlue = CrashFoam("FoamBlue");
		GameObject cloud = Obj("Cloud");
		cloud.AddComponent<Sprite>();
		crash.cloudBasePrefab = new[] { Prefab(cloud.transform) };

		Collideable seagull = CrashCollideable("Seagull", 100, "SEAGULL!");
		seagull.fleshy = seagull.isSeagull = true;
		seagull.gameObject.AddComponent<AnimatedSprite>();
		Collideable balloon = CrashCollideable("Balloon", 150, "BALLOON!");
		balloon.fluffy = true;
		Collideable satellite = CrashCollideable("Satellite", 500, "SATELLITE!");
		satellite.awesome = true;
		Collideable house = CrashCollideable("House", 200, "HOUSE!", 0.3f, 0.4f);
		house.explosionSize = 40;
		house.debri = new[] { CrashDebri("Roof", house.transform), CrashDebri("Wall", house.transform) };
		Collideable gasStation = CrashCollideable("GasStation", 300, "GAS STATION!", 0.3f, 0.3f);
		gasStation.explosionSize = 60;
		gasStation.gasStationExplosion = true;
		gasStation.explodeUpwards = true;
		gasStation.debri = new[] { CrashDebri("Pump", gasStation.transform) };
		Collideable cow = CrashCollideable("Cow", 100, "COW!");
		cow.fleshy = true;
		cow.gameObject.AddComponent<BloodGib>();
		Collideable sheep = CrashCollideable("Sheep", 100, "SHEEP!");
		sheep.fluffy = true;
		Collideable fish = CrashCollideable("Fish", 100, "FISH!");
		fish.fleshy = true;
		Collideable bush = CrashCollideable("Bush", 10, "", 0.15f, 0.2f);
		bush.vegetation = true;
		Collideable cactus = CrashCollideable("Cactus", 10, "", 0.15f, 0.2f);
		cactus.vegetation = true;
		Collideable seaweed = CrashCollideable("Seaweed", 10, "", 0.15f, 0.2f);
		seaweed.vegetation = true;
		Collideable fire = CrashCollideable("Fire", 10, "", 0.15f, 0.2f);
		fire.firey = true;
		fire.gameObject.AddComponent<ParticleEmitter>().emit = true;

		// The volcano top throws lava balls; each registers itself with the lander as something to hit.
		Collideable lava = CrashCollideable("LavaBall", 50, "LAVA!", 0.15f, 0.15f);
		lava.firey = true;
		lava.gameObject.AddComponent<LavaBall>().emitter = Emitter("LavaTrail", lava.transform);
		Collideable top = CrashCollideable("VolcanoTop", 300, "VOLCANO!", 0.3f, 0.3f);
		top.gameObject.AddComponent<Volcanoe>().lavaBallPRefab = Prefab(lava.GetComponent<LavaBall>());

		crash.farObjects = new[] { Prefab(seagull), Prefab(balloon) };
		crash.highObjects = new[] { seagull, balloon };
		crash.highObjectsMountains = new[] { seagull };
		crash.stratosphericObjects = new[] { Prefab(satellite) };
		crash.buildings = new[] { Prefab(house), Prefab(gasStation) };
		crash.groundAnimals = new[] { Prefab(cow), Prefab(sheep) };
		crash.seaAnimals = new[] { Prefab(fish) };
		crash.bushesObjects = new[] { Prefab(bush) };
		crash.bushesDesertObjects = new[] { Prefab(cactus) };
		crash.seaWeedObjects = new[] { Prefab(seaweed) };
		crash.volcanoeFireObjects = new[] { Prefab(fire) };
		crash.volcanoeTop = Prefab(top);
	}

	// Something to wreck: its sprite (with the renderer Kill hides), hit box and score.
	static Collideable CrashCollideable(string name, int score, string bonusText, float xSize = 0.2f, float ySize = 0.3f) {
		GameObject go = Obj(name);
		go.AddComponent<Sprite>();
		go.AddComponent<MeshRenderer>();
		Collideable collideable = go.AddComponent<Collideable>();
		collideable.score = score;
		collideable.bonusText = bonusText;
		collideable.xSize = xSize;
		collideable.ySize = ySize;
		return collideable;
	}

	// A wreckage piece, built active: it hides itself until its Collideable is killed.
	static Debri CrashDebri(string name, Transform parent) {
		GameObject go = Obj(name, 0, 0.1f, 0, parent);
		go.AddComponent<Sprite>();
		Debri debri = go.AddComponent<Debri>();
		debri.emitter = Emitter(name + "Smoke", go.transform);
		return debri;
	}

	static FoamParticle CrashFoam(string name) {
		GameObject go = Obj(name);
		go.AddComponent<Sprite>();
		return Prefab(go.AddComponent<FoamParticle>());
	}

	// A background layer under the camera, its texture scrolled as the camera moves.
	static Renderer CrashLayer(string name, float parallax, float z, Transform camera) {
		GameObject go = Obj(name, 0, 0, z, camera);
		go.AddComponent<Sprite>();
		Renderer renderer = go.AddComponent<MeshRenderer>();
		renderer.material.mainTexture = Blank();
		go.AddComponent<Scroll>().m = parallax;
		return renderer;
	}

	// A biome overlay on a layer, following its scroll; built inactive and transparent until the lander reaches the biome.
	static FadeSky CrashSky(string name, Renderer layer) {
		Transform under = layer.transform;
		GameObject go = Obj(name, 0, 0, under.localPosition.z - 0.1f, under.parent);
		go.AddComponent<Sprite>();
		go.AddComponent<MeshRenderer>().material.mainTexture = Blank();
		go.AddComponent<FollowFollower>().follow = layer;
		FadeSky sky = go.AddComponent<FadeSky>();
		sky.alpha = 0;
		go.active = false;
		return sky;
	}

	// A label before the camera. Built active: the bubbles hide themselves until the lander speaks.
	static GameObject CrashText(string name, float x, float y, Transform camera) {
		GameObject go = Obj(name, x, y, 5, camera);
		Text(go);
		return go;
	}
}
