// Imported by App/Commands/OpenRateAppWindowCommand.cs, which uses none of its types.
namespace Assets.Scripts.Common.Services.Social { }
