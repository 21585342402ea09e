// One test for each thing the game does, started as the engine starts it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
  const float F = 1f / 60;

  /// <summary>
  /// xUnit creates a new instance for each test, so every test starts from a reset engine with both
  /// scene builders registered. The engine's state is static, which is why parallel runs are turned
  /// off above.
  /// </summary>
  public GameTests()
  {
    Engine.Reset();
    Program.Register();
  }

  /// <summary>
  /// Steps F-sized frames until the summed time reaches seconds, so 1 s is about 60 frames.
  /// </summary>
  static void Frames(float seconds)
  {
    for (var t = 0f; t < seconds; t += F) Engine.Frame(F);
  }

  /// <summary>
  /// Runs two frames. The first ends by building the scene, and the second runs Awake and Start of
  /// its objects, so the fields they set are ready.
  /// </summary>
  static void Load(string scene)
  {
    SceneManager.LoadScene(scene);
    Engine.Frame(F);
    Engine.Frame(F);
  }

  /// <summary>
  /// Returns the first scene object that carries a T, and throws when there is none.
  /// </summary>
  static T Get<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

  /// <summary>
  /// Makes a bare object whose name and tag are both the given tag, with a collider to hand to a
  /// touch handler.
  /// </summary>
  static Collider2D Collider(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider2D>();

  static bool Gone(Component c) => !Engine.Objects.Contains(c.gameObject);

  /// <summary>
  /// Returns the names, without the suffix, of cloned objects at x 10 and the given y, in creation
  /// order.
  /// </summary>
  static string[] Clones(float y) =>
    Engine.Objects.Where(o => o.name.EndsWith("(Clone)") && o.transform.position.x == 10 && o.transform.position.y == y)
      .Select(o => o.name.Replace("(Clone)", "")).ToArray();

  [Fact]
  public void PlayFromMenu()
  {
    Load("Menu");
    var carica = Get<Carica>();
    // Load is called directly, as the button would call it; the expected scene switch falls
    // between 0.9 s and 1.1 s later.
    carica.Load();
    Assert.True(carica.GetComponent<Animator>().GetBool("Att"));
    Frames(0.9f);
    Assert.Equal("Menu", Engine.Scene);
    Frames(0.2f);
    Assert.Equal("scena", Engine.Scene);
  }

  [Fact]
  public void DifficultyRampStopsAfterFiveSteps()
  {
    Load("scena");
    var gm = Get<GameManager>();
    Frames(4.1f);
    Assert.Equal(new[] { 3.3f, 5.5f, 1.8f }, new[] { gm.playerSpeed, gm.enemySpeed, gm.delaySpawn }, (a, b) => Math.Abs(a - b) < 1e-4);
    // 4.8315 ≈ 3.3 × 1.1^4; it is checked to three decimals after 34.1 s in all.
    Frames(30);
    Assert.Equal(4.8315, gm.playerSpeed, 3);
  }

  [Fact]
  public void LevelUpAboveEachThreshold()
  {
    Load("scena");
    var random = Get<RandomG>();
    // Each level needs a score strictly above 50, 100 or 150, so 50 stays at level 1 and 51 gives
    // level 2.
    foreach (var (score, level) in new[] { (50, 1), (51, 2), (101, 3), (151, 4) })
    {
      random.punteggio = score;
      Engine.Frame(F);
      Assert.Equal(level, random.livello);
    }
  }

  [Fact]
  public void BestScoreIsStoredAndShown()
  {
    PlayerPrefs.SetInt("Record", 10);
    Load("scena");
    var random = Get<RandomG>();
    // A lower score leaves the stored 10 as it is; 12 replaces it, and the record text shows 12
    // after the second frame.
    random.punteggio = 5;
    Engine.Frame(F);
    Assert.Equal(10, PlayerPrefs.GetInt("Record"));
    random.punteggio = 12;
    Engine.Frame(F);
    Engine.Frame(F);
    Assert.Equal(12, PlayerPrefs.GetInt("Record"));
    Assert.Equal("12", Get<GameManager>()._record.text);
  }

  [Fact]
  public void DeathEndsTheRound()
  {
    Load("scena");
    var random = Get<RandomG>();
    // Within 1.4 s the spawner is switched off while the scene stays; by 1.6 s Menu has loaded.
    Get<GameManager>().morte = true;
    Frames(1.4f);
    Assert.False(random.gameObject.activeSelf);
    Assert.Equal("scena", Engine.Scene);
    Frames(0.2f);
    Assert.Equal("Menu", Engine.Scene);
  }

  [Fact]
  public void X2EndsAfterFiveScaledSeconds()
  {
    Load("scena");
    var random = Get<RandomG>();
    random.Tempx2 = true;
    // With timeScale 10, each frame adds 1/6 of a scaled second. About 27 frames in 0.45 s give
    // 4.5 s, still under five. About 33 frames give 5.5 s, so x2 ends and timeScale goes back to
    // 1.
    Time.timeScale = 10;
    Frames(0.45f);
    Assert.True(random.Tempx2);
    Frames(0.1f);
    Assert.False(random.Tempx2);
    Assert.Equal(1, Time.timeScale);
  }

  [Fact]
  public void ScoreOverTime()
  {
    Load("scena");
    var random = Get<RandomG>();
    Frames(1);
    Assert.Equal(1, random.punteggio);
    // After one point in the first second, the next 1.05 s with x2 set is expected to add two, so
    // the text reads 3.
    random.Tempx2 = true;
    Frames(1.05f);
    Assert.Equal("3", random.testo.text);
  }

  [Fact]
  public void EnemyWavesFillBothLanesWithAllowedTypes()
  {
    Load("scena");
    Frames(2.1f);
    Assert.Single(Clones(2));
    Frames(20);
    var upper = Clones(2);
    var lower = Clones(-2);
    // The lanes are paired by index in creation order. Each lower enemy matches the upper one,
    // with Tesla switches given the opposite polarity, and no two neighbours in the upper lane
    // repeat.
    Assert.Equal(upper.Length, lower.Length);
    Assert.All(upper, n => Assert.Contains(n, new[] { "TEnemy", "TEnemy2", "TeslaSwichNegativo", "TeslaSwichPositivo" }));
    for (var i = 0; i < upper.Length; i++)
    {
      var swapped = upper[i] == "TeslaSwichNegativo" ? "TeslaSwichPositivo" : upper[i] == "TeslaSwichPositivo" ? "TeslaSwichNegativo" : upper[i];
      Assert.Equal(swapped, lower[i]);
      if (i > 0) Assert.NotEqual(upper[i - 1], upper[i]);
    }
  }

  [Fact]
  public void PowerUpDrops()
  {
    Load("scena");
    Frames(30.5f);
    var drops = Clones(1).Concat(Clones(-1)).ToArray();
    // Ten drops in 30.5 s fit one drop every 3 s, the delay that Program.Scena sets.
    Assert.Equal(10, drops.Length);
    Assert.All(drops, n => Assert.Contains(n, new[] { "Token", "punti+50", "punti+25", "punti+1" }));
  }

  [Fact]
  public void PolaritySwitchByKeyAndButton()
  {
    Load("scena");
    var player = Get<Player>();
    // The press counts only in the next frame. Space flips the player to negative, leaving only
    // the negative collider active.
    Engine.Press("space");
    Engine.Frame(F);
    Assert.False(player.Positivo);
    Assert.False(player.ColPositivo.activeSelf);
    Assert.True(player.ColNegativo.activeSelf);
    Assert.False(player._anim.GetBool("Positivo"));
    // CambioSegno flips the player back to positive without a key press.
    player.CambioSegno();
    Engine.Frame(F);
    Assert.True(player.ColPositivo.activeSelf);
    Assert.True(player._anim.GetBool("Positivo"));
  }

  [Fact]
  public void VerticalMotionAndJump()
  {
    Load("scena");
    var player = Get<Player>();
    var body = player.GetComponent<Rigidbody2D>();
    // The fall speed of 3 points down when Attr equals Su and up otherwise. Jump reverses it, and
    // UpJump is called before the next case.
    foreach (var (attr, su) in new[] { (true, true), (true, false), (false, true), (false, false) })
    {
      player.Attr = attr;
      player.Su = su;
      Engine.Frame(F);
      var fall = attr == su ? -3f : 3f;
      Assert.Equal(new Vector2(0, fall), body.velocity);
      player.Jump();
      Engine.Frame(F);
      Assert.Equal(new Vector2(0, -fall), body.velocity);
      player.UpJump();
    }
  }

  [Fact]
  public void PlayerDeathByTouch()
  {
    Load("scena");
    var player = Get<Player>();
    var gm = Get<GameManager>();
    // Base kills only when Attr is false, BaseLimite only when it is true, and Enemy kills with
    // Attr set. Each touch is delivered at once, outside any frame.
    foreach (var (tag, attr, dies) in new[] { ("Base", true, false), ("Base", false, true), ("BaseLimite", true, true), ("BaseLimite", false, false), ("Enemy", true, true) })
    {
      gm.morte = false;
      player.Attr = attr;
      player.SendMessage("OnCollisionEnter2D", new Collision2D(Collider(tag)));
      Assert.Equal(dies, gm.morte);
    }
    Assert.True(player._anim.GetBool("Morte"));
  }

  [Fact]
  public void EnemyMovement()
  {
    Load("scena");
    // The enemy is built after the scene, so its Start runs on the next frame. By 4.1 s its x
    // velocity is -5.5, the enemy speed checked in the ramp test.
    var enemy = new GameObject("TEnemy").AddComponent<Rigidbody2D>();
    enemy.gameObject.AddComponent<Enemy>();
    Frames(4.1f);
    Assert.Equal(-5.5f, enemy.velocity.x, 4);
    Get<GameManager>().morte = true;
    Engine.Frame(F);
    Assert.Equal(new Vector2(0, 0), enemy.velocity);
  }

  [Fact]
  public void ScrollingBackground()
  {
    Load("scena");
    var gm = Get<GameManager>();
    var bg = new GameObject("bg").AddComponent<BackGround>();
    // The background stays put while morte is set. Otherwise one frame moves it 0.1 to the left,
    // and the next frame destroys it and clones Suc.
    bg.transform.position = new Vector3(-25.95f, 0, 0);
    bg.Succedono = true;
    bg.Suc = new GameObject("Suc");
    gm.morte = true;
    Engine.Frame(F);
    Assert.Equal(-25.95f, bg.transform.position.x);
    gm.morte = false;
    Engine.Frame(F);
    Assert.Equal(-26.05f, bg.transform.position.x, 4);
    Engine.Frame(F);
    Assert.True(Gone(bg));
    Assert.Contains(Engine.Objects, o => o.name == "Suc(Clone)");
  }

  [Fact]
  public void GatesOpenOnlyForTheirPolarity()
  {
    // No scene is loaded, so each gate works on its own. Destroy takes effect during a frame,
    // hence the frame after each touch; only the player collider with the gate's polarity removes
    // the wall.
    foreach (var positivo in new[] { true, false })
    {
      var gate = new GameObject("gate").AddComponent<Eliminatore>();
      gate.positivo = positivo;
      var wall = gate.Distruggi = new GameObject("wall");
      gate.SendMessage("OnTriggerEnter2D", Collider(positivo ? "PlayerNegativo" : "PlayerPositivo"));
      Engine.Frame(F);
      Assert.Contains(wall, Engine.Objects);
      gate.SendMessage("OnTriggerEnter2D", Collider(positivo ? "PlayerPositivo" : "PlayerNegativo"));
      Engine.Frame(F);
      Assert.DoesNotContain(wall, Engine.Objects);
    }
  }

  [Fact]
  public void PointsFromGatesAndPowerUps()
  {
    Load("scena");
    var random = Get<RandomG>();
    var gate = new GameObject("gate").AddComponent<PuntiAgg>();
    var powerUp = new GameObject("punti+50").AddComponent<PuntiAgg>();
    powerUp.PowerUp = true;
    powerUp.puntig = 50;
    powerUp.txt = new GameObject("txt");
    powerUp.transform.position = new Vector3(10, 1, 0);
    Engine.Frame(F);
    // Three gate touches add up to 20. The power-up adds its 50, is destroyed, and leaves a clone
    // of txt at its own spot (10, 1).
    foreach (var tag in new[] { "PlayerPositivo", "PlayerNegativo", "PlayerPositivo" }) gate.SendMessage("OnTriggerEnter2D", Collider(tag));
    Assert.Equal(20, random.punteggio);
    powerUp.SendMessage("OnTriggerEnter2D", Collider("PlayerNegativo"));
    Engine.Frame(F);
    Assert.Equal(70, random.punteggio);
    Assert.True(Gone(powerUp));
    Assert.False(Gone(gate));
    Assert.Equal(new[] { "txt" }, Clones(1));
  }

  [Fact]
  public void X2PickUp()
  {
    Load("scena");
    var tempo = new GameObject("x2").AddComponent<Tempo>();
    Engine.Frame(F);
    // An enemy's touch changes nothing; a player's touch turns on x2, sets timeScale to 10 and
    // removes the pick-up.
    tempo.SendMessage("OnTriggerEnter2D", Collider("Enemy"));
    Assert.False(Get<RandomG>().Tempx2);
    tempo.SendMessage("OnTriggerEnter2D", Collider("PlayerPositivo"));
    Engine.Frame(F);
    Assert.True(Get<RandomG>().Tempx2);
    Assert.Equal(10, Time.timeScale);
    Assert.True(Gone(tempo));
  }

  [Fact]
  public void TokenPickUp()
  {
    var token = new GameObject("Token").AddComponent<Token>();
    token.SendMessage("OnTriggerEnter2D", Collider("Enemy"));
    Engine.Frame(F);
    Assert.Equal(0, PlayerPrefs.GetInt("Token"));
    Assert.False(Gone(token));
    token.SendMessage("OnTriggerEnter2D", Collider("PlayerNegativo"));
    Engine.Frame(F);
    Assert.Equal(1, PlayerPrefs.GetInt("Token"));
    Assert.True(Gone(token));
  }

  [Fact]
  public void CleanUp()
  {
    var touched = new GameObject("TEnemy").AddComponent<Distruttore>();
    var timed = new GameObject("TEnemy").AddComponent<AutomaticoDistruttore>();
    timed.tempo = 2;
    // The enemy's touch is ignored. The timed object, with tempo 2, has to outlast 1.9 s and be
    // gone by 2.1 s.
    touched.SendMessage("OnCollisionEnter2D", new Collision2D(Collider("Enemy")));
    Frames(1.9f);
    Assert.False(Gone(touched) || Gone(timed));
    touched.SendMessage("OnCollisionEnter2D", new Collision2D(Collider("Distruttore")));
    Frames(0.2f);
    Assert.True(Gone(touched) && Gone(timed));
  }

  [Fact]
  public void LowerLaneFlip()
  {
    // Only an object at y -2 without eccezzione gets a y scale of -1.
    foreach (var (y, eccezzione, scaleY) in new[] { (-2f, false, -1f), (-2f, true, 1f), (2f, false, 1f) })
    {
      var flip = new GameObject("TEnemy").AddComponent<Ribaltatore>();
      flip.transform.position = new Vector3(10, y, 0);
      flip.eccezzione = eccezzione;
      Engine.Frame(F);
      Assert.Equal(new Vector3(1, scaleY, 1), flip.transform.localScale);
    }
  }

  [Fact]
  public void SoundOnOff()
  {
    var music = new GameObject("Music").AddComponent<Music>();
    music.clip = music.gameObject.AddComponent<AudioSource>();
    music.on = new GameObject("on");
    music.off = new GameObject("off");
    // The first frame starts the music with on shown. Space then stores Suono as 1, pauses the
    // music and shows off, and calling Suono() plays it again.
    Engine.Frame(F);
    Assert.True(music.clip.isPlaying);
    Assert.True(music.on.activeSelf && !music.off.activeSelf);
    Engine.Press("space");
    Engine.Frame(F);
    Assert.Equal(1, PlayerPrefs.GetInt("Suono"));
    Assert.False(music.clip.isPlaying);
    Assert.True(music.off.activeSelf && !music.on.activeSelf);
    music.Suono();
    Assert.True(music.clip.isPlaying);
  }

  [Fact]
  public void SettingsMenuOpensAndCloses()
  {
    var menuImp = new GameObject("MenuImp");
    menuImp.AddComponent<back>().bho = menuImp;
    new GameObject("Settings").AddComponent<Imp>().MenuImp = menuImp;
    // The copy's bho field pointed at the original, and Instantiate remaps references to the
    // source object onto the copy, so _Back destroys the copy and leaves MenuImp in place.
    Get<Imp>().ImpMenu();
    var copy = Engine.Objects.Single(o => o.name == "MenuImp(Clone)");
    copy.GetComponent<back>()._Back();
    Engine.Frame(F);
    Assert.DoesNotContain(copy, Engine.Objects);
    Assert.Contains(menuImp, Engine.Objects);
  }
}
