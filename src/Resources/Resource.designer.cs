// Generated from the Resources folder, as the Xamarin.Android build generates it: one constant a
// resource file, string, style or layout id.
namespace Quavivel.AlphabetMatch
{
	public partial class Resource
	{
		public partial class Animation
		{
			public const int slide_in_left = 0x7f010000;
			public const int slide_in_right = 0x7f010001;
			public const int slide_out_left = 0x7f010002;
			public const int slide_out_right = 0x7f010003;
		}

		public partial class Drawable
		{
			public const int card_back = 0x7f020000;
			public const int game_type_letters = 0x7f020001;
			public const int game_type_pictures = 0x7f020002;
			public const int green_border_bg = 0x7f020003;
			public const int letter_a = 0x7f020004;
			public const int letter_b = 0x7f020005;
			public const int letter_c = 0x7f020006;
			public const int letter_d = 0x7f020007;
			public const int letter_e = 0x7f020008;
			public const int letter_f = 0x7f020009;
			public const int letter_g = 0x7f02000a;
			public const int letter_h = 0x7f02000b;
			public const int letter_i = 0x7f02000c;
			public const int letter_j = 0x7f02000d;
			public const int letter_k = 0x7f02000e;
			public const int letter_l = 0x7f02000f;
			public const int letter_m = 0x7f020010;
			public const int letter_n = 0x7f020011;
			public const int letter_o = 0x7f020012;
			public const int letter_p = 0x7f020013;
			public const int letter_q = 0x7f020014;
			public const int letter_r = 0x7f020015;
			public const int letter_s = 0x7f020016;
			public const int letter_t = 0x7f020017;
			public const int letter_u = 0x7f020018;
			public const int letter_v = 0x7f020019;
			public const int letter_w = 0x7f02001a;
			public const int letter_x = 0x7f02001b;
			public const int letter_y = 0x7f02001c;
			public const int letter_z = 0x7f02001d;
			public const int Logo150 = 0x7f02001e;
		}

		public partial class Id
		{
			public const int GameTriesText = 0x7f030000;
			public const int GameTimeText = 0x7f030001;
			public const int GameSoundButton = 0x7f030002;
			public const int GameBoardFrame = 0x7f030003;
			public const int GameAdView = 0x7f030004;
			public const int GameTypeImage = 0x7f030005;
			public const int MainNewGameButton = 0x7f030006;
			public const int MainScoresButton = 0x7f030007;
			public const int MainReviewButton = 0x7f030008;
			public const int ScoreNumberOfTries = 0x7f030009;
			public const int ScoreTime = 0x7f03000a;
			public const int ScoreDate = 0x7f03000b;
			public const int MenuButton = 0x7f03000c;
			public const int ScoresNewGameButton = 0x7f03000d;
			public const int ScoreTypeViewFlipper = 0x7f03000e;
			public const int ScoreLevelViewFlipper = 0x7f03000f;
			public const int ScoresListView = 0x7f030010;
			public const int ScoresAdView = 0x7f030011;
		}

		public partial class Layout
		{
			public const int GameLayout = 0x7f040000;
			public const int GameTypeSelectionItem = 0x7f040001;
			public const int MainLayout = 0x7f040002;
			public const int ScoreItem = 0x7f040003;
			public const int ScoresLayout = 0x7f040004;
		}

		public partial class Raw
		{
			public const int Card_Place = 0x7f050000;
			public const int Turn_Card = 0x7f050001;
		}

		public partial class String
		{
			public const int Review_Text_1 = 0x7f060000;
			public const int Review_Text_2 = 0x7f060001;
			public const int Menu_Button = 0x7f060002;
			public const int New_Game_Button = 0x7f060003;
			public const int Best_Scores_Button = 0x7f060004;
			public const int Review_Button = 0x7f060005;
			public const int Sound_On = 0x7f060006;
			public const int Sound_Off = 0x7f060007;
		}

		public partial class Style
		{
			public const int AlphabetMatchLaunchTheme = 0x7f070000;
		}
	}
}
