/*
 * Mouse events that SpriteInputHandler forwards to the components below it.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.CueShop
{
	public interface IInputable
	{
		void MouseDown();
		void MouseDrag();
		void MouseUp();
		void MouseUpOutside();
	}
}
