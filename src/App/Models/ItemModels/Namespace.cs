// Imported by App/Services/Item/ItemService.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Models.ItemModels { }
