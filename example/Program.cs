// Does Unity's part on the stand-in engine: builds the game's scenes in code, loads "Intro", then
// reads lines "horizontal vertical seconds", holds those axes for that many seconds of frames and
// prints what the scene then shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Sets the invariant culture as the default, so float.Parse below reads "0.5" with a dot and the
// :0.00 formats print dots whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
// The scene builders fill these in when a scene loads. After a later load they still point at the
// last objects built, and a destroyed one then compares equal to null.
GameObject music = null, background = null, player = null, rig = null, camera = null, trap = null;
Text texte1 = null, texte2 = null, gagne = null, perdu = null;
Image fader = null;

GameObject At(string name, float x, float y)
{
    GameObject o = new GameObject(name);
    o.transform.position = new Vector3(x, y, 0);
    return o;
}

T Trigger<T>(string name, float x, float y) where T : Component, new()
{
    GameObject o = At(name, x, y);
    o.AddComponent<CircleCollider2D>().isTrigger = true;
    return o.AddComponent<T>();
}

// The object starts inactive, so Frame neither starts nor updates its components until something
// calls SetActive(true) on it.
T Hidden<T>(string name) where T : Component, new()
{
    GameObject o = new GameObject(name);
    o.SetActive(false);
    return o.AddComponent<T>();
}

string P(GameObject o) => $"({o.transform.position.x:0.00},{o.transform.position.y:0.00})";

Engine.scenes["Intro"] = () =>
{
    music = At("Musique", 0, 0);
    music.AddComponent<AudioManager>();
    background = At("Fond", 0, 0);
    background.AddComponent<BackgroundManager>().doitTourner = true;
    background.AddComponent<NeDetruisPasCaManager>();
    SplitController split = At("Split", 0, 0).AddComponent<SplitController>();
    split.monTexte1 = texte1 = At("Texte1", 0, 0).AddComponent<Text>();
    split.monTexte2 = texte2 = At("Texte2", 0, 0).AddComponent<Text>();
    split.maSceneSuivante = "Niveau";
};
Engine.scenes["Niveau"] = () =>
{
    At("GameManager", 0, 0).AddComponent<gameManager>();
    UIController ui = At("UI", 0, 0).AddComponent<UIController>();
    ui.monFader = fader = Hidden<Image>("Fader");
    ui.monTexteGagne = gagne = Hidden<Text>("Gagne");
    ui.monTextePerdu = perdu = Hidden<Text>("Perdu");
    player = At("Player", 0, 0);
    player.tag = "Player";
    playerController joueur = player.AddComponent<playerController>();
    joueur.myRB = player.AddComponent<Rigidbody2D>();
    joueur.vitesseDeplacement = 50;
    player.AddComponent<CircleCollider2D>();
    rig = At("Rig", 0, 0);
    // The rig is lifted to z -10 after At placed it at 0. CameraFollowsThePlayerKeepingItsZ shows
    // the controller keeps this z while it follows the player.
    rig.transform.position = new Vector3(0, 0, -10);
    CameraController cameraController = rig.AddComponent<CameraController>();
    cameraController.doitSpin = cameraController.doitRotate = cameraController.doitZoom = true;
    cameraController.monPlayer = player;
    cameraController.maCamera = camera = At("Camera", 0, 0);
    camera.AddComponent<Camera>();
    Trigger<TrapController>("Piege", 0, -3);
    TrapQuiBougeManager bouge = Trigger<TrapQuiBougeManager>("PiegeQuiBouge", 6, 4);
    trap = bouge.gameObject;
    trap.AddComponent<TrapController>();
    bouge.myRB = trap.AddComponent<Rigidbody2D>();
    // Point1 sits where the moving trap starts, at (6,4), and the goal at (6,0) lies on the line
    // between the two points.
    bouge.point1 = At("Point1", 6, 4).transform;
    bouge.point2 = At("Point2", 6, -4).transform;
    Trigger<GoalManager>("Goal", 6, 0).maSceneSuivante = "Fin";
};
Engine.scenes["Fin"] = () => At("Destroyer", 0, 0).AddComponent<managerDestroyer>();

// LoadScene only records the name. The first Frame builds Intro at its end, and Intro's scripts
// get Start in the next frame.
SceneManager.LoadScene("Intro");
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] mots = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Lines with fewer than three words are skipped, and words past the third are ignored. A word
    // that isn't a number makes float.Parse throw.
    if (mots.Length < 3) continue;
    Input.axes["Horizontal"] = float.Parse(mots[0]);
    Input.axes["Vertical"] = float.Parse(mots[1]);
    // Run turns seconds into 0.02 s frames, rounded. "1.5" gives 75 frames, while "0.01" gives
    // 0.5, which MathF.Round takes to 0, so no frame runs.
    Engine.Run(float.Parse(mots[2]));
    string etat = $"t={Time.time:0.00} {SceneManager.GetActiveScene().name}";
    // player stays set after the level is left, but its destroyed object compares equal to null,
    // so these fields print only while Niveau is live.
    if (player != null)
    {
        etat += $" joueur={P(player)} camera={P(rig)} angle={camera.transform.rotation.eulerAngles.z:0} taille={camera.GetComponent<Camera>().orthographicSize:0.00}"
            + $" piege={P(trap)} fader={fader.gameObject.activeInHierarchy} gagne={gagne.gameObject.activeInHierarchy} perdu={perdu.gameObject.activeInHierarchy}";
    }
    // The same holds for texte1: the title alphas print only while Intro's texts exist.
    if (texte1 != null) etat += $" titres={texte1.color.a:0.0}/{texte2.color.a:0.0}";
    // music != null turns false once a load has destroyed the music object.
    Console.WriteLine(etat + $" fond={background.transform.rotation.eulerAngles.z:0} musique={music != null}");
}
