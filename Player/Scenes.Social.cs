// The social layer as the scenes hold it: scene 0's data preloader (saved data, the Facebook session);
// scene 1's server and request objects, the Facebook connect button, dialogs and settings button, the
// ask-for-a-life button, the connect button of the mission screens, the friends leaderboard they show,
// and the reserved start position of a run.
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    static partial void Preloader()
    {
        Make<DataPreloader>("DataPreloader");
    }

    static partial void Social()
    {
        // The parse bridge, its server, the leaderboards and the request manager are components on
        // one shared object named Social; the markers are the first MarkerContainer found in the
        // scene, or null when there is none.
        GameObject social = Make("Social");
        ParseUIUtility parse = social.AddComponent<ParseUIUtility>();
        parse.server = social.AddComponent<ParseServer>();
        parse.markers = Object.FindObjectsOfType<MarkerContainer>().FirstOrDefault();
        social.AddComponent<Leaderboards>();
        social.AddComponent<RequestManager>();

        // The reserver holds the hero and an empty StartInfo of its own for the run's start
        // position.
        StartInfoReserver reserver = Make<StartInfoReserver>("StartInfoReserver");
        reserver.hero = hero;
        reserver.info = new StartInfo();

        // Built with the same UiScreen helper as the shop's balance and top bar, tied to
        // CubeSelect like the top bar.
        UIController panel = UiScreen<UIController>("FacebookPanel", "CubeSelect");
        ConnectButton("Connect", panel, 0f, 200f);
        PlayerAvatar avatar = Element<UIView>("Avatar", panel, -180f, 250f).gameObject.AddComponent<PlayerAvatar>();
        avatar.playerAvatar = Photo(avatar);

        FaceboolLoadingDialog loading = UiDialog<FaceboolLoadingDialog>("FacebookLoading", "FBLoginDialog");
        Text("FacebookLoadingText", loading, 0f, 0f, "Connecting to Facebook...");
        UIDialog success = UiDialog<UIDialog>("FacebookSuccess", "FBSuccessLogin");
        Text("FacebookSuccessText", success, 0f, 50f, "You are connected to Facebook!");
        success.close = Button("FacebookOk", success, 0f, -100f);
        // livesDialog is set in Shop, so Shop must run before Social or the ask button gets no
        // dialog to sit in.
        UIButton ask = Button("AskLife", livesDialog, 0f, -150f);
        ask.gameObject.AddComponent<LivesAskButton>().button = ask;

        // The true flag lets inactive screens be found; index 0 takes the first settings dialog
        // and main menu, and an empty result throws.
        UIButton settingsFacebook = ui.GetComponentsInChildren<SettingsDialog>(true)[0].facebook;
        FacebookButtons buttons = settingsFacebook.gameObject.AddComponent<FacebookButtons>();
        buttons.settingsButton = settingsFacebook;
        buttons.loginButton = ui.GetComponentsInChildren<MainMenu>(true)[0].facebook;
        // Two text children under the settings button, one below the other.
        Text("Lable", settingsFacebook, 0f, 0f);
        Text("Lable2", settingsFacebook, 0f, -30f);
        buttons.settingsButtonLableLogin = "Settings.Facebook.Login";
        buttons.settingsButtonLableLogout = "Settings.Facebook.Logout";
        buttons.settingsButtonDescriptionLogin = "Settings.Facebook.LoginDescription";
        buttons.settingsButtonDescriptionLogout = "Settings.Facebook.LogoutDescription";

        // Every mission screen, inactive ones included, gets its own connect button in its upper
        // right.
        foreach (MissionInfoController screen in ui.GetComponentsInChildren<MissionInfoController>(true))
        {
            screen.facebookConnect = ConnectButton(screen.name + "Connect", screen, 150f, 380f);
        }
    }

    // A leaderboard of four rows: place, name, score, photo, the player's flag and the challenge button.
    static LeaderboardsController FriendsLeaderboard(Component parent)
    {
        // Rows stack 60 apart from the board's origin: row 1 at 0, row 4 at -180. Each starts
        // inactive.
        LeaderboardsController board = Element<UIContainer>("Leaderboard", parent, 0f, 150f).gameObject.AddComponent<LeaderboardsController>();
        board.rows = new UserView[4];
        for (int i = 0; i < board.rows.Length; i++)
        {
            string name = "Row" + (i + 1);
            UserView row = Element<UIContainer>(name, board, 0f, -60f * i).gameObject.AddComponent<UserView>();
            row.number = Text(name + "Place", row, -200f, 0f);
            row.nameLabel = Text(name + "Name", row, -80f, 0f);
            row.score = Text(name + "Score", row, 40f, 0f);
            row.photo = Photo(row);
            row.mineFlag = Text(name + "Mine", row, 100f, 0f, "you");
            // The same button goes into both chellengeButton and challenge.
            row.chellengeButton = Button(name + "Challenge", row, 170f, 0f);
            row.challenge = row.chellengeButton;
            board.rows[i] = row;
            row.gameObject.SetActive(false);
        }
        return board;
    }

    /// <summary>
    /// The connect component and the state component both take the screen's view, so the button and
    /// its state refer to the same view.
    /// </summary>
    static UIButton ConnectButton(string name, UIController screen, float x, float y)
    {
        UIButton button = Button(name, screen, x, y);
        button.gameObject.AddComponent<FacebookConnectButton>().view = screen.view;
        ConnectButtonState state = button.gameObject.AddComponent<ConnectButtonState>();
        state.view = screen.view;
        state.button = button;
        return button;
    }

    /// <summary>
    /// Each photo gets a new material, so setting one photo's texture leaves the others unchanged.
    /// </summary>
    static Renderer Photo(Component parent)
    {
        MeshRenderer photo = Make<MeshRenderer>("Photo", parent.transform);
        photo.material = new Material(Shader.Find("Unlit/Texture"));
        return photo;
    }

    static partial void DescribeSocial(StringBuilder text)
    {
        // When logged out, only one line is written and nothing else is reported.
        if (!SocialManager.IsLoggedIn())
        {
            text.AppendLine("facebook: logged out");
            return;
        }
        // Friends are listed by name, for example "Ann (photo), Bob" when only Ann's photo is
        // loaded; a null friends map prints "not loaded".
        text.AppendLine("facebook: " + SocialManager.name + " (" + SocialManager.socialUser + "), friends " + (SocialManager.friends == null ? "not loaded" : string.Join(", ", SocialManager.friends.Values.Select(f => f.name + (f.photo ? " (photo)" : "")))));
        // Requests are only looked up in scene 1; elsewhere the null reference fails the check
        // below and the line is skipped.
        RequestManager requests = Application.loadedLevel == 1 ? RequestManager.Find() : null;
        if (requests && requests.count > 0)
        {
            text.AppendLine("requests: " + string.Join(" | ", requests.requests.Select(r => r.GetMessageText())));
        }
    }
}
