// The game's own namespaces that src imports but where no type is declared.
namespace solrezo.TalentTrees { }
namespace solrezo.SkillsTalent { }
namespace solrezo.config { }
namespace solrezo.Utils { }
namespace solrezo.Gems { }
namespace solrezo.fairy { }
namespace solrezo.ingame { }
namespace solrezo.UI.Controllers { }
namespace solrezo.DataManager.BackendUtil { }
namespace solrezo.BaseController.Helper { }
namespace Solrezo.Utility { }
namespace Solrezo.UI.Ingame.Data { }
namespace Solrezo.Base.Utils { }
namespace _Scripts.ServerData { }
namespace idv.COLORY.GameDataControl { }
