// Stand-in for Stan's Assets Android Native's AndroidDialog: a native yes/no dialog, an event dispatcher
// whose "complete" event carries an AndroidDialogResult (Title.OnDialogClose detaches from it).
using UnionAssets.FLE;

public class AndroidDialog : EventDispatcher
{
}
