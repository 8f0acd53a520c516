// Namespaces that some files import but that hold none of the types they use.
namespace rStorage { }
namespace GameServerCommunication { }
namespace StateMachine { }
namespace com.Fenvitec.Event { }
namespace Zoo { }
namespace pd.common { }
namespace Zones { }
namespace DUNGEON_ENUMS { }
namespace FrameWork.UILayer { }
namespace Isomeric { }
