// WD_Struct_Init.cs imports these two namespaces but uses no type of theirs, so they are
// declared here without members.
namespace WD_DataStruct { }
namespace WD_Base { }
