// The engine's part: builds the two scenes that the scripts load by name (blank objects, no art),
// presses Play, plays a round pressing space every 2 s, then reports the player touching an enemy.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
  /// <summary>
  /// One frame step of 1/60 s: Main counts frames at 60 per second, so 120 frames are 2 s and 300
  /// frames are 5 s.
  /// </summary>
  const float Frame = 1f / 60;

  /// <summary>
  /// Maps the names the scripts pass to SceneManager.LoadScene onto the builders below. LoadScene
  /// only queues a name found here, so this has to run before the first load.
  /// </summary>
  public static void Register()
  {
    Engine.Scenes["Menu"] = Menu;
    Engine.Scenes["scena"] = Scena;
  }

  public static void Menu()
  {
    var play = new GameObject("Play");
    play.AddComponent<Animator>();
    play.AddComponent<Carica>().lv = "scena";
    var music = new GameObject("Music").AddComponent<Music>();
    music.audiosurce = true;
    music.clip = music.gameObject.AddComponent<AudioSource>();
  }

  /// <summary>
  /// Builds the play scene from blank objects that carry the tags and fields the scripts look up:
  /// the game manager with its record text, the spawner with its score text and two lane points,
  /// the power-up spawner and the player with its two polarity colliders.
  /// </summary>
  public static void Scena()
  {
    var gm = new GameObject("GameManager") { tag = "GM" }.AddComponent<GameManager>();
    gm._record = new GameObject("Record").AddComponent<Text>();
    var random = new GameObject("RandomG") { tag = "RandomGame" }.AddComponent<RandomG>();
    random.testo = new GameObject("Punteggio").AddComponent<Text>();
    // These are spawn points at x 10: enemies at y 2 and -2, power-ups at y 1 and -1. The tests'
    // Clones helper filters on these spots.
    random.tPos = At("tPos", 10, 2);
    random.tPos2 = At("tPos2", 10, -2);
    var powerUp = new GameObject("RandomPawerUp").AddComponent<RandomPawerUp>();
    powerUp.delay = 3;
    powerUp._pos = At("_pos", 10, 1);
    powerUp._pos2 = At("_pos2", 10, -1);
    var player = new GameObject("Player").AddComponent<Player>();
    player.gameObject.AddComponent<Rigidbody2D>();
    player._anim = player.gameObject.AddComponent<Animator>();
    player.ColPositivo = new GameObject("ColPositivo") { tag = "PlayerPositivo" };
    player.ColPositivo.AddComponent<Collider2D>();
    player.ColNegativo = new GameObject("ColNegativo") { tag = "PlayerNegativo" };
    player.ColNegativo.AddComponent<Collider2D>();
  }

  static GameObject At(string name, float x, float y)
  {
    var o = new GameObject(name);
    o.transform.position = new Vector3(x, y, 0);
    return o;
  }

  public static void Main(string[] args)
  {
    // The play time in seconds comes from the first argument, read with the invariant culture so
    // "30.5" parses the same on every machine; it is 60 when no argument is given.
    var seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
    Register();
    SceneManager.LoadScene("Menu");
    // The first frame ends by building Menu, because a queued load runs after Update. The second
    // frame runs Awake and Start of the new objects.
    Engine.Frame(Frame);
    Engine.Frame(Frame);
    // This does what pressing the Play button does. The loop after it steps frames until the
    // delayed scene switch has happened.
    Engine.Objects.First(o => o.name == "Play").GetComponent<Carica>().Load();
    while (Engine.Scene != "scena") Engine.Frame(Frame);

    var gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
    var random = GameObject.FindGameObjectWithTag("RandomGame").GetComponent<RandomG>();
    var player = Engine.Objects.First(o => o.name == "Player");
    var body = player.GetComponent<Rigidbody2D>();
    // The loop runs seconds * 60 frames, for example 1800 for the default 60 s.
    for (var frame = 1; frame <= seconds * 60; frame++)
    {
      // A press made before a frame counts as down during that frame only, so space is pressed
      // once every 2 s.
      if (frame % 120 == 0) Engine.Press("space");
      Engine.Frame(Frame);
      // Prints a status line every 5 s; frame / 60 gives whole seconds by integer division.
      if (frame % 300 == 0)
        Console.WriteLine(FormattableString.Invariant(
          $"{frame / 60,3}s score {random.testo.text} level {random.livello} playerSpeed {gm.playerSpeed:0.####} enemySpeed {gm.enemySpeed:0.####} delaySpawn {gm.delaySpawn:0.####} positivo {player.GetComponent<Player>().Positivo} velocity ({body.velocity.x:0.##}, {body.velocity.y:0.##}) spawned {Engine.Objects.Count(o => o.name.EndsWith("(Clone)"))} record {gm._record.text}"));
    }

    // The engine detects no collisions, so the touch with an enemy is reported by hand. The loop
    // that follows waits until the scene has gone back to Menu.
    var enemy = new GameObject("Enemy") { tag = "Enemy" }.AddComponent<Collider2D>();
    player.SendMessage("OnCollisionEnter2D", new Collision2D(enemy));
    while (Engine.Scene != "Menu") Engine.Frame(Frame);
    Console.WriteLine($"Player hit an enemy: final score {random.punteggio}; \"Menu\" loaded; best score (PlayerPrefs \"Record\") {PlayerPrefs.GetInt("Record")}");
  }
}
