// Namespaces that RecipientsController, SelectDocumentController (BusinessLayer) and
// SelectMatterView (Core.Utils) import without using any of their types.
namespace BusinessLayer { }

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Utils { }
