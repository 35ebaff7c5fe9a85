using data;
using form;

namespace game
{
	/// <summary>A guest or clerk walking in the town.</summary>
	public class Human
	{
		// Keyframes of the people's walk, by animation.
		public static readonly int[][] HUMAN_ANIME = { new int[] { 0, 8 }, new int[] { 0, 8 }, new int[] { 0, 8 }, new int[] { 0, 10, 20 } };

		private readonly GuestData chara_;
		public int[] address_ = new int[2];

		/// <summary>Clerks stand in the shop, guests somewhere in the town.</summary>
		public Human( GuestData chara )
		{
			chara_ = chara;
			address_[0] = chara.id_ % ( chara.charaType_ == 1 ? Map.WIDTH / 2 : Map.WIDTH );
			address_[1] = chara.id_ % Map.HEIGHT;
		}

		public GuestData GetCharaData() { return chara_; }

		/// <summary>The person leaves the town: a clerk is no longer employed.</summary>
		public void DeleteChara()
		{
			MyFormBase.udat_.clerkList_.RemoveElement( this );
			MyFormBase.udat_.guestList_.RemoveElement( this );
			chara_.ChangeState( 0 );
		}
	}
}
