/*
 * Each static instance holds the text of its own field name through nameof, so renaming a field
 * renames the scene it stands for. The implicit string conversion lets an instance go wherever a
 * scene name string is expected, and the private constructor keeps the set to these fields.
 */
namespace OBTAVEL {
	/// <summary>
	/// Names of the scenes the code switches to; a value converts to its scene name.
	/// </summary>
	public sealed class Scenes {
		public static readonly Scenes
			None = new Scenes(nameof(None)),
			MainMenu = new Scenes(nameof(MainMenu)),
			Map = new Scenes(nameof(Map)),
			MapInfinity = new Scenes(nameof(MapInfinity)),
			ShopTrains = new Scenes(nameof(ShopTrains)),
			RateMeScene = new Scenes(nameof(RateMeScene)),
			PurchaseMeNew = new Scenes(nameof(PurchaseMeNew)),
			Level_1_Easy = new Scenes(nameof(Level_1_Easy)),
			Level_1_Medium = new Scenes(nameof(Level_1_Medium)),
			Level_1_Hard = new Scenes(nameof(Level_1_Hard)),
			Level_1_Enf = new Scenes(nameof(Level_1_Enf)),
			Level_2_Easy = new Scenes(nameof(Level_2_Easy)),
			Level_7_Easy = new Scenes(nameof(Level_7_Easy)),
			Level_9_Easy = new Scenes(nameof(Level_9_Easy));

		private readonly string name;

		private Scenes(string name) {
			this.name = name;
		}

		/// <summary>
		/// A null Scenes throws here, since name is read from it.
		/// </summary>
		public static implicit operator string(Scenes scene) {
			return scene.name;
		}

		public override string ToString() {
			return name;
		}
	}
}
