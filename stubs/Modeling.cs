// Stand-in for Microsoft.VisualStudio.Modeling (Visual Studio's modeling SDK, served by no registry):
// the store that the domain model's generated code runs on. Domain data is read by reflection from
// each domain model's generated lists and attributes; elements and links keep their role players in
// ordered lists; changes run in transactions that roll back what they did; rules fire by RuleOn at
// their TimeToFire in priority order; store events are raised after the top-level commit.
// Written from how the project's code calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling
{
	#region Attributes and enumerations

	/// <summary>
	/// The id of a domain class, property, role, relationship or model.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		/// <summary>
		/// The id as a guid string.
		/// </summary>
		public DomainObjectIdAttribute(string id) { this.Id = new Guid(id); }

		/// <summary>
		/// The id.
		/// </summary>
		public Guid Id { get; private set; }
	}

	/// <summary>
	/// The domain model that defines a class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DomainModelOwnerAttribute : Attribute
	{
		/// <summary>
		/// Names the owning domain model.
		/// </summary>
		public DomainModelOwnerAttribute(Type domainModelType) { this.DomainModelType = domainModelType; }

		/// <summary>
		/// The owning domain model.
		/// </summary>
		public Type DomainModelType { get; private set; }
	}

	/// <summary>
	/// A domain model that must be loaded before the one it marks.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class DependsOnDomainModelAttribute : Attribute
	{
		/// <summary>
		/// Names the domain model depended on.
		/// </summary>
		public DependsOnDomainModelAttribute(Type extendedDomainModelType) { this.ExtendedDomainModelType = extendedDomainModelType; }

		/// <summary>
		/// The domain model depended on.
		/// </summary>
		public Type ExtendedDomainModelType { get; private set; }
	}

	/// <summary>
	/// Marks a link class as a domain relationship.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		/// <summary>
		/// Whether the source embeds the target.
		/// </summary>
		public bool IsEmbedding { get; set; }

	}

	/// <summary>
	/// Which end of a relationship a role is.
	/// </summary>
	public enum DomainRoleOrder
	{
		/// <summary>The source role.</summary>
		Source,
		/// <summary>The target role.</summary>
		Target,
	}

	/// <summary>
	/// How many links a role player may have in a role.
	/// </summary>
	public enum Multiplicity
	{
		/// <summary>0..1</summary>
		ZeroOne,
		/// <summary>1</summary>
		One,
		/// <summary>0..*</summary>
		ZeroMany,
		/// <summary>1..*</summary>
		OneMany,
	}

	/// <summary>
	/// What a copy of a role player takes along through its role.
	/// </summary>
	public enum PropagatesCopyOption
	{
		/// <summary>Neither the link nor the opposite role player.</summary>
		DoNotPropagateCopy,
		/// <summary>The link, not the opposite role player.</summary>
		PropagateCopyToLinkOnly,
		/// <summary>The link and the opposite role player.</summary>
		PropagateCopyToLinkAndOppositeRolePlayer,
	}

	/// <summary>
	/// Marks a link property as a domain role.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class DomainRoleAttribute : Attribute
	{
		/// <summary>
		/// Names the end of the relationship.
		/// </summary>
		public DomainRoleAttribute(DomainRoleOrder order) { this.Order = order; }

		/// <summary>The end of the relationship.</summary>
		public DomainRoleOrder Order { get; private set; }
		/// <summary>The name of the property the role player has for its counterparts.</summary>
		public string PropertyName { get; set; }
		/// <summary>The resource key of that property's display name.</summary>
		public string PropertyDisplayNameKey { get; set; }
		/// <summary>Whether deleting the link deletes this role's player.</summary>
		public bool PropagatesDelete { get; set; }
		/// <summary>What copying this role's player takes along.</summary>
		public PropagatesCopyOption PropagatesCopy { get; set; }
		/// <summary>How many links this role's player may have.</summary>
		public Multiplicity Multiplicity { get; set; }
	}

	/// <summary>
	/// Marks the domain property that names an element.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ElementNameAttribute : Attribute
	{
	}

	/// <summary>
	/// When a rule fires.
	/// </summary>
	public enum TimeToFire
	{
		/// <summary>As the change is made.</summary>
		Inline,
		/// <summary>When the transaction that made the change commits.</summary>
		LocalCommit,
		/// <summary>When the outermost transaction commits.</summary>
		TopLevelCommit,
	}

	/// <summary>
	/// The class whose changes a rule reacts to, and when it fires.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RuleOnAttribute : Attribute
	{
		/// <summary>
		/// Names the class the rule watches.
		/// </summary>
		public RuleOnAttribute(Type typeRuleIsDefinedOn)
		{
			this.TypeRuleIsDefinedOn = typeRuleIsDefinedOn;
			this.FireTime = TimeToFire.TopLevelCommit;
		}

		/// <summary>The class the rule watches (and its subclasses).</summary>
		public Type TypeRuleIsDefinedOn { get; private set; }
		/// <summary>When the rule fires.</summary>
		public TimeToFire FireTime { get; set; }
		/// <summary>Lower priorities fire first.</summary>
		public int Priority { get; set; }
		/// <summary>Whether the rule starts disabled.</summary>
		public bool InitiallyDisabled { get; set; }
	}

	/// <summary>
	/// The closures a domain model can give.
	/// </summary>
	public enum ClosureType
	{
		/// <summary>What a copy takes along.</summary>
		CopyClosure,
		/// <summary>What a delete takes along.</summary>
		DeleteClosure,
	}

	/// <summary>
	/// A visitor filter's answer.
	/// </summary>
	public enum VisitorFilterResult
	{
		/// <summary>This filter has no opinion.</summary>
		DoNotCare,
		/// <summary>Visit.</summary>
		Yes,
		/// <summary>Never visit, whatever other filters say.</summary>
		Never,
	}

	#endregion

	#region Assignments

	/// <summary>
	/// A role player given to a link as it is created.
	/// </summary>
	public partial class RoleAssignment
	{
		/// <summary>
		/// Pairs a role with its player.
		/// </summary>
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayer = rolePlayer;
		}

		/// <summary>The role.</summary>
		public Guid DomainRoleId { get; private set; }
		/// <summary>The role player.</summary>
		public ModelElement RolePlayer { get; private set; }
	}

	/// <summary>
	/// A property value given to an element as it is created.
	/// </summary>
	public partial class PropertyAssignment
	{
		/// <summary>
		/// Pairs a property with its value.
		/// </summary>
		public PropertyAssignment(Guid propertyId, object value)
		{
			this.PropertyId = propertyId;
			this.Value = value;
		}

		/// <summary>The property (or ElementFactory.IdPropertyAssignment for the element's id).</summary>
		public Guid PropertyId { get; private set; }
		/// <summary>The value.</summary>
		public object Value { get; private set; }
	}

	#endregion

	#region Store, partitions and directories

	/// <summary>
	/// Holds the domain models, their elements and links, the transactions and the rules.
	/// </summary>
	public partial class Store : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly List<DomainModel> domainModels = new List<DomainModel>();

		/// <summary>
		/// An empty store.
		/// </summary>
		public Store() : this((IServiceProvider)null) { }

		/// <summary>
		/// An empty store that asks the given provider for services.
		/// </summary>
		public Store(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			this.DomainDataDirectory = new DomainDataDirectory(this);
			this.ElementDirectory = new ElementDirectory(this);
			this.ElementFactory = new ElementFactory(this);
			this.TransactionManager = new TransactionManager(this);
			this.RuleManager = new RuleManager(this);
			this.EventManagerDirectory = new EventManagerDirectory();
			this.DefaultPartition = new Partition(this);
		}

		/// <summary>
		/// A store with the given domain models loaded.
		/// </summary>
		public Store(params Type[] domainModelTypes) : this((IServiceProvider)null)
		{
			this.LoadDomainModels(domainModelTypes);
		}

		/// <summary>The partition elements are created in.</summary>
		public Partition DefaultPartition { get; private set; }
		/// <summary>The domain classes, properties and roles of the loaded models.</summary>
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		/// <summary>The elements and links in the store.</summary>
		public ElementDirectory ElementDirectory { get; private set; }
		/// <summary>Creates elements and links by domain class.</summary>
		public ElementFactory ElementFactory { get; private set; }
		/// <summary>Begins transactions.</summary>
		public TransactionManager TransactionManager { get; private set; }
		/// <summary>Enables and disables rules.</summary>
		public RuleManager RuleManager { get; private set; }
		/// <summary>The events raised after a top-level commit.</summary>
		public EventManagerDirectory EventManagerDirectory { get; private set; }
		/// <summary>Whether Dispose was called.</summary>
		public bool Disposed { get; private set; }

		/// <summary>The loaded domain models.</summary>
		public ICollection<DomainModel> DomainModels
		{
			get { return domainModels.AsReadOnly(); }
		}

		/// <summary>
		/// Whether the current transaction is a serializing one (a model is being loaded).
		/// </summary>
		public bool InSerializationTransaction
		{
			get
			{
				Transaction current = this.TransactionManager.CurrentTransaction;
				return current != null && current.TopLevelTransaction.IsSerializing;
			}
		}

		/// <summary>
		/// The partition for elements of the given class.
		/// </summary>
		public Partition DefaultPartitionForClass(Guid domainClassId)
		{
			return this.DefaultPartition;
		}

		/// <summary>
		/// Loads domain models, each after the models it depends on.
		/// </summary>
		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			List<DomainModel> loaded = new List<DomainModel>();
			foreach (Type type in domainModelTypes)
			{
				this.LoadDomainModel(type, loaded);
			}
			foreach (DomainModel model in loaded)
			{
				this.RuleManager.RegisterRules(model);
			}
		}

		private void LoadDomainModel(Type type, List<DomainModel> loaded)
		{
			if (this.domainModels.Any(m => m.GetType() == type))
			{
				return;
			}
			foreach (DependsOnDomainModelAttribute dependency in type.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), false))
			{
				this.LoadDomainModel(dependency.ExtendedDomainModelType, loaded);
			}
			DomainModel model = (DomainModel)Activator.CreateInstance(type, this);
			this.domainModels.Add(model);
			this.DomainDataDirectory.Register(model);
			loaded.Add(model);
		}

		/// <summary>
		/// A service of the provider the store was given, or null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			return serviceProvider == null ? null : serviceProvider.GetService(serviceType);
		}

		/// <summary>
		/// Ends the store.
		/// </summary>
		public void Dispose()
		{
			this.Disposed = true;
		}
	}

	/// <summary>
	/// A part of a store that elements are created in.
	/// </summary>
	public partial class Partition
	{
		internal Partition(Store store)
		{
			this.Store = store;
			this.Id = Guid.NewGuid();
		}

		/// <summary>The partition's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The store.</summary>
		public Store Store { get; private set; }
		/// <summary>The store's domain data.</summary>
		public DomainDataDirectory DomainDataDirectory { get { return Store.DomainDataDirectory; } }
		/// <summary>The store's elements.</summary>
		public ElementDirectory ElementDirectory { get { return Store.ElementDirectory; } }
		/// <summary>The store's element factory.</summary>
		public ElementFactory ElementFactory { get { return Store.ElementFactory; } }
	}

	/// <summary>
	/// The elements and links in a store, in the order they were added.
	/// </summary>
	public partial class ElementDirectory
	{
		private readonly Store store;
		private readonly Dictionary<Guid, ModelElement> elements = new Dictionary<Guid, ModelElement>();
		private readonly List<ModelElement> order = new List<ModelElement>();

		internal ElementDirectory(Store store) { this.store = store; }

		/// <summary>Every element and link.</summary>
		public ReadOnlyCollection<ModelElement> AllElements
		{
			get { return order.ToList().AsReadOnly(); }
		}

		/// <summary>The element with the id, or null.</summary>
		public ModelElement FindElement(Guid id)
		{
			ModelElement element;
			return elements.TryGetValue(id, out element) ? element : null;
		}

		/// <summary>The elements of the class and its subclasses.</summary>
		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId)
		{
			return FindElements(store.DomainDataDirectory.GetDomainClass(domainClassId));
		}

		/// <summary>The elements of the class and its subclasses.</summary>
		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass)
		{
			return order.Where(e => domainClass.ImplementationClass.IsInstanceOfType(e)).ToList().AsReadOnly();
		}

		/// <summary>The elements of the type and its subtypes.</summary>
		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			return order.OfType<T>().ToList().AsReadOnly();
		}

		internal void Add(ModelElement element)
		{
			elements.Add(element.Id, element);
			order.Add(element);
		}

		internal void Remove(ModelElement element)
		{
			elements.Remove(element.Id);
			order.Remove(element);
		}
	}

	/// <summary>
	/// Creates elements and links through the domain model that owns their class.
	/// </summary>
	public partial class ElementFactory
	{
		/// <summary>
		/// The property id under which a PropertyAssignment gives a new element its id.
		/// </summary>
		public static readonly Guid IdPropertyAssignment = new Guid("8e2c9d5a-0f41-4c51-9a5b-2c5e1f0d7a31");

		private readonly Store store;

		internal ElementFactory(Store store) { this.store = store; }

		/// <summary>Creates an element of the class.</summary>
		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return CreateElement(store.DomainDataDirectory.GetDomainClass(domainClassId), propertyAssignments);
		}

		/// <summary>Creates an element of the class.</summary>
		public ModelElement CreateElement(DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			return domainClass.DomainModel.Model.CreateElement(store.DefaultPartition, domainClass.ImplementationClass, propertyAssignments);
		}

		/// <summary>Creates a link of the relationship.</summary>
		public ElementLink CreateElementLink(DomainRelationshipInfo domainRelationship, PropertyAssignment[] propertyAssignments, params RoleAssignment[] roleAssignments)
		{
			return domainRelationship.DomainModel.Model.CreateElementLink(store.DefaultPartition, domainRelationship.ImplementationClass, roleAssignments, propertyAssignments);
		}

		/// <summary>Creates a link of the relationship.</summary>
		public ElementLink CreateElementLink(Guid domainRelationshipId, params RoleAssignment[] roleAssignments)
		{
			return CreateElementLink(store.DomainDataDirectory.GetDomainRelationship(domainRelationshipId), null, roleAssignments);
		}
	}

	#endregion

	#region Domain models and domain data

	/// <summary>
	/// One generated domain property: its class, name, id and value handler.
	/// </summary>
	public partial class DomainMemberInfo
	{
		/// <summary>
		/// Describes a domain property.
		/// </summary>
		public DomainMemberInfo(Type implementationClass, string propertyName, Guid id, Type propertyHandlerType)
		{
			this.ImplementationClass = implementationClass;
			this.PropertyName = propertyName;
			this.Id = id;
			this.PropertyHandlerType = propertyHandlerType;
		}

		/// <summary>The class that defines the property.</summary>
		public Type ImplementationClass { get; private set; }
		/// <summary>The property's name.</summary>
		public string PropertyName { get; private set; }
		/// <summary>The property's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The class of the property's value handler.</summary>
		public Type PropertyHandlerType { get; private set; }
	}

	/// <summary>
	/// One generated domain role: its relationship class, the role's property and id.
	/// </summary>
	public partial class DomainRolePlayerInfo
	{
		/// <summary>
		/// Describes a domain role.
		/// </summary>
		public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid id)
		{
			this.ImplementationClass = implementationClass;
			this.PropertyName = propertyName;
			this.Id = id;
		}

		/// <summary>The relationship class.</summary>
		public Type ImplementationClass { get; private set; }
		/// <summary>The link property that holds the role player.</summary>
		public string PropertyName { get; private set; }
		/// <summary>The role's id.</summary>
		public Guid Id { get; private set; }
	}

	/// <summary>
	/// A domain model: its classes, properties, roles and rules, and how it creates its elements.
	/// </summary>
	public abstract partial class DomainModel
	{
		/// <summary>
		/// A domain model loaded into the store.
		/// </summary>
		protected DomainModel(Store store, Guid id)
		{
			this.Store = store;
			this.Id = id;
		}

		/// <summary>The store.</summary>
		public Store Store { get; private set; }
		/// <summary>The model's id.</summary>
		public Guid Id { get; private set; }

		/// <summary>The model's resources.</summary>
		public virtual System.Resources.ResourceManager ResourceManager { get { return null; } }

		/// <summary>The generated element, link and rule types.</summary>
		protected virtual Type[] GetGeneratedDomainModelTypes() { return Type.EmptyTypes; }
		/// <summary>The hand-written types (rules).</summary>
		protected virtual Type[] GetCustomDomainModelTypes() { return Type.EmptyTypes; }
		/// <summary>The generated domain properties.</summary>
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		/// <summary>The generated domain roles.</summary>
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal IEnumerable<Type> AllTypes
		{
			get { return GetGeneratedDomainModelTypes().Concat(GetCustomDomainModelTypes()); }
		}
		internal DomainMemberInfo[] Properties { get { return GetGeneratedDomainProperties(); } }
		internal DomainRolePlayerInfo[] Roles { get { return GetGeneratedDomainRoles(); } }

		/// <summary>Creates an element of one of the model's classes.</summary>
		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			throw new ArgumentException("Unrecognized element type " + elementType.Name, "elementType");
		}

		/// <summary>Creates a link of one of the model's relationships.</summary>
		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			throw new ArgumentException("Unrecognized element link type " + elementLinkType.Name, "elementLinkType");
		}

		/// <summary>The filter that says what a copy or delete takes along; null when the model adds none.</summary>
		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}
	}

	/// <summary>
	/// The base domain model: the classes every model builds on, and the core closures.
	/// </summary>
	[DomainObjectId("2b2e6b3c-7d1f-4d8e-9f3a-5c6d7e8f9a01")]
	public partial class CoreDomainModel : DomainModel
	{
		/// <summary>The model's id.</summary>
		public static readonly Guid DomainModelId = new Guid("2b2e6b3c-7d1f-4d8e-9f3a-5c6d7e8f9a01");

		/// <summary>Loads the core model into the store.</summary>
		public CoreDomainModel(Store store) : base(store, DomainModelId) { }

		/// <summary>The core classes.</summary>
		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[] { typeof(ModelElement), typeof(ElementLink), typeof(ExtensionElement) };
		}

		/// <summary>The core copy and delete closures.</summary>
		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return type == ClosureType.CopyClosure ? (IElementVisitorFilter)new CoreCopyClosure() : new CoreDeleteClosure();
		}
	}

	/// <summary>
	/// The domain classes, relationships, properties and roles of the loaded models.
	/// </summary>
	public partial class DomainDataDirectory
	{
		private readonly Store store;
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();
		private readonly List<DomainModelInfo> models = new List<DomainModelInfo>();

		internal DomainDataDirectory(Store store) { this.store = store; }

		/// <summary>The loaded models.</summary>
		public ReadOnlyCollection<DomainModelInfo> DomainModels { get { return models.AsReadOnly(); } }
		/// <summary>Every domain class and relationship.</summary>
		public ICollection<DomainClassInfo> DomainClasses { get { return classes.Values; } }
		/// <summary>Every domain relationship.</summary>
		public ICollection<DomainRelationshipInfo> DomainRelationships { get { return classes.Values.OfType<DomainRelationshipInfo>().ToList(); } }

		internal void Register(DomainModel model)
		{
			DomainModelInfo modelInfo = new DomainModelInfo(model);
			models.Add(modelInfo);
			foreach (Type type in model.AllTypes.Where(t => typeof(ModelElement).IsAssignableFrom(t)))
			{
				Guid id = DomainClassInfo.IdOf(type);
				DomainClassInfo info = typeof(ElementLink).IsAssignableFrom(type)
					? new DomainRelationshipInfo(this, modelInfo, type, id)
					: new DomainClassInfo(this, modelInfo, type, id);
				classes[id] = info;
				classesByType[type] = info;
				modelInfo.Classes.Add(info);
			}
			foreach (DomainMemberInfo member in model.Properties)
			{
				DomainPropertyInfo property = new DomainPropertyInfo(this.GetDomainClass(member.ImplementationClass), member);
				properties[member.Id] = property;
				property.DomainClass.LocalProperties.Add(property);
			}
			foreach (DomainRolePlayerInfo member in model.Roles)
			{
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)this.GetDomainClass(member.ImplementationClass);
				DomainRoleInfo role = new DomainRoleInfo(relationship, member);
				roles[member.Id] = role;
				relationship.Roles.Add(role);
			}
		}

		/// <summary>The domain class with the id; throws when there is none.</summary>
		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			DomainClassInfo info = FindDomainClass(domainClassId);
			if (info == null) throw new DomainDataNotFoundException(domainClassId);
			return info;
		}

		/// <summary>The domain class with the id, or null.</summary>
		public DomainClassInfo FindDomainClass(Guid domainClassId)
		{
			DomainClassInfo info;
			return classes.TryGetValue(domainClassId, out info) ? info : null;
		}

		/// <summary>The domain class of the implementation type, or of its nearest registered base type.</summary>
		public DomainClassInfo GetDomainClass(Type implementationClass)
		{
			for (Type type = implementationClass; type != null; type = type.BaseType)
			{
				DomainClassInfo info;
				if (classesByType.TryGetValue(type, out info)) return info;
			}
			throw new DomainDataNotFoundException(implementationClass.FullName);
		}

		/// <summary>The domain class with the full name, or null.</summary>
		public DomainClassInfo FindDomainClass(string domainClassFullName)
		{
			return classes.Values.FirstOrDefault(c => c.ImplementationClass.FullName == domainClassFullName);
		}

		/// <summary>The domain relationship with the id; throws when there is none.</summary>
		public DomainRelationshipInfo GetDomainRelationship(Guid domainRelationshipId)
		{
			DomainRelationshipInfo info = FindDomainClass(domainRelationshipId) as DomainRelationshipInfo;
			if (info == null) throw new DomainDataNotFoundException(domainRelationshipId);
			return info;
		}

		/// <summary>The domain property with the id; throws when there is none.</summary>
		public DomainPropertyInfo GetDomainProperty(Guid domainPropertyId)
		{
			DomainPropertyInfo info = FindDomainProperty(domainPropertyId);
			if (info == null) throw new DomainDataNotFoundException(domainPropertyId);
			return info;
		}

		/// <summary>The domain property with the id, or null.</summary>
		public DomainPropertyInfo FindDomainProperty(Guid domainPropertyId)
		{
			DomainPropertyInfo info;
			return properties.TryGetValue(domainPropertyId, out info) ? info : null;
		}

		/// <summary>The domain role with the id; throws when there is none.</summary>
		public DomainRoleInfo GetDomainRole(Guid domainRoleId)
		{
			DomainRoleInfo info = FindDomainRole(domainRoleId);
			if (info == null) throw new DomainDataNotFoundException(domainRoleId);
			return info;
		}

		/// <summary>The domain role with the id, or null.</summary>
		public DomainRoleInfo FindDomainRole(Guid domainRoleId)
		{
			DomainRoleInfo info;
			return roles.TryGetValue(domainRoleId, out info) ? info : null;
		}

	}

	/// <summary>
	/// Thrown when the domain data holds no item with the id or name asked for.
	/// </summary>
	[Serializable]
	public partial class DomainDataNotFoundException : Exception
	{
		/// <summary>No item with the id.</summary>
		public DomainDataNotFoundException(Guid id) : base("No domain data with id " + id) { }
		/// <summary>No item with the name.</summary>
		public DomainDataNotFoundException(string name) : base("No domain data named " + name) { }
	}

	/// <summary>
	/// A loaded domain model.
	/// </summary>
	public partial class DomainModelInfo
	{
		internal DomainModelInfo(DomainModel model)
		{
			this.Model = model;
			this.Classes = new List<DomainClassInfo>();
		}

		/// <summary>The model's id.</summary>
		public Guid Id { get { return Model.Id; } }
		/// <summary>The model's name.</summary>
		public string Name { get { return Model.GetType().Name; } }
		/// <summary>The loaded model.</summary>
		public DomainModel Model { get; private set; }
		/// <summary>The model's classes and relationships.</summary>
		public IList<DomainClassInfo> Classes { get; private set; }
	}

	/// <summary>
	/// A domain class: its implementation type, base class, properties and roles.
	/// </summary>
	public partial class DomainClassInfo
	{
		private readonly DomainDataDirectory directory;
		internal readonly List<DomainPropertyInfo> LocalProperties = new List<DomainPropertyInfo>();

		internal DomainClassInfo(DomainDataDirectory directory, DomainModelInfo model, Type implementationClass, Guid id)
		{
			this.directory = directory;
			this.DomainModel = model;
			this.ImplementationClass = implementationClass;
			this.Id = id;
		}

		internal static Guid IdOf(Type type)
		{
			DomainObjectIdAttribute attribute = (DomainObjectIdAttribute)Attribute.GetCustomAttribute(type, typeof(DomainObjectIdAttribute), false);
			if (attribute != null) return attribute.Id;
			FieldInfo field = type.GetField("DomainClassId", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (field != null) return (Guid)field.GetValue(null);
			throw new ArgumentException(type.FullName + " has no domain class id", "type");
		}

		/// <summary>The class's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The class's short name.</summary>
		public string Name { get { return ImplementationClass.Name; } }
		/// <summary>The class's full name.</summary>
		public string FullName { get { return ImplementationClass.FullName; } }
		/// <summary>The class's display name.</summary>
		public string DisplayName
		{
			get
			{
				System.ComponentModel.DisplayNameAttribute attribute = (System.ComponentModel.DisplayNameAttribute)Attribute.GetCustomAttribute(ImplementationClass, typeof(System.ComponentModel.DisplayNameAttribute), false);
				return attribute != null ? attribute.DisplayName : Name;
			}
		}
		/// <summary>The implementation type.</summary>
		public Type ImplementationClass { get; private set; }
		/// <summary>The model that defines the class.</summary>
		public DomainModelInfo DomainModel { get; private set; }

		/// <summary>The base domain class, or null for ModelElement.</summary>
		public DomainClassInfo BaseDomainClass
		{
			get
			{
				if (ImplementationClass == typeof(ModelElement)) return null;
				return directory.GetDomainClass(ImplementationClass.BaseType);
			}
		}

		/// <summary>The properties of this class and its bases, bases first.</summary>
		public ReadOnlyCollection<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				List<DomainPropertyInfo> all = BaseDomainClass == null ? new List<DomainPropertyInfo>() : BaseDomainClass.AllDomainProperties.ToList();
				all.AddRange(LocalProperties);
				return all.AsReadOnly();
			}
		}

		/// <summary>The classes derived from this one, at any depth.</summary>
		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get { return directory.DomainClasses.Where(c => c != this && c.IsDerivedFrom(this)).ToList().AsReadOnly(); }
		}

		/// <summary>The property marked [ElementName] on this class or a base, or null.</summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get { return AllDomainProperties.FirstOrDefault(p => p.IsElementName); }
		}

		/// <summary>Whether this class is the given class or derives from it.</summary>
		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo info = this; info != null; info = info.BaseDomainClass)
			{
				if (info.Id == domainClassId) return true;
			}
			return false;
		}

		/// <summary>Whether this class is the given class or derives from it.</summary>
		public bool IsDerivedFrom(DomainClassInfo domainClass)
		{
			return domainClass != null && IsDerivedFrom(domainClass.Id);
		}

		/// <summary>Whether the element's class has a name property.</summary>
		public static bool HasNameProperty(ModelElement element)
		{
			return element.GetDomainClass().NameDomainProperty != null;
		}

		/// <summary>
		/// Gives the element a name, from its class name and a number, that no other element of its
		/// class in the store has.
		/// </summary>
		public static void SetUniqueName(ModelElement element)
		{
			DomainClassInfo domainClass = element.GetDomainClass();
			DomainPropertyInfo nameProperty = domainClass.NameDomainProperty;
			HashSet<string> taken = new HashSet<string>(element.Store.ElementDirectory.FindElements(domainClass)
				.Where(e => e != element).Select(e => nameProperty.GetValue(e) as string));
			int i = 1;
			while (taken.Contains(domainClass.Name + i)) i++;
			nameProperty.SetValue(element, domainClass.Name + i);
		}

		/// <summary>The class's full name.</summary>
		public override string ToString() { return FullName; }
	}

	/// <summary>
	/// A domain relationship: a class of links with two roles.
	/// </summary>
	public partial class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly List<DomainRoleInfo> Roles = new List<DomainRoleInfo>();

		internal DomainRelationshipInfo(DomainDataDirectory directory, DomainModelInfo model, Type implementationClass, Guid id)
			: base(directory, model, implementationClass, id)
		{
		}

		private DomainRelationshipAttribute Attribute
		{
			get { return (DomainRelationshipAttribute)System.Attribute.GetCustomAttribute(ImplementationClass, typeof(DomainRelationshipAttribute), true) ?? new DomainRelationshipAttribute(); }
		}

		/// <summary>Whether the source embeds the target.</summary>
		public bool IsEmbedding { get { return Attribute.IsEmbedding; } }

		/// <summary>The roles, source first; a derived relationship without roles of its own has its base's.</summary>
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				if (Roles.Count == 0 && BaseDomainClass is DomainRelationshipInfo) return ((DomainRelationshipInfo)BaseDomainClass).DomainRoles;
				return Roles.OrderBy(r => r.IsSource ? 0 : 1).ToList().AsReadOnly();
			}
		}
	}

	/// <summary>
	/// A domain property: its id, name, type and value handler.
	/// </summary>
	public partial class DomainPropertyInfo
	{
		private readonly DomainPropertyValueHandler handler;

		internal DomainPropertyInfo(DomainClassInfo domainClass, DomainMemberInfo member)
		{
			this.DomainClass = domainClass;
			this.Id = member.Id;
			this.Name = member.PropertyName;
			this.handler = (DomainPropertyValueHandler)member.PropertyHandlerType.GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
			this.PropertyInfo = domainClass.ImplementationClass.GetProperty(member.PropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		}

		/// <summary>The property's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The property's name.</summary>
		public string Name { get; private set; }
		/// <summary>The class that defines it.</summary>
		public DomainClassInfo DomainClass { get; private set; }
		/// <summary>The CLR property.</summary>
		public PropertyInfo PropertyInfo { get; private set; }
		/// <summary>Whether this property names its element.</summary>
		public bool IsElementName
		{
			get { return PropertyInfo != null && System.Attribute.IsDefined(PropertyInfo, typeof(ElementNameAttribute)); }
		}

		/// <summary>The element's value.</summary>
		public object GetValue(ModelElement element) { return handler.GetValueAsObject(element); }

		/// <summary>Sets the element's value, raising the change.</summary>
		public void SetValue(ModelElement element, object value) { handler.SetValueAsObject(element, value); }

		/// <summary>The property's name.</summary>
		public override string ToString() { return DomainClass.Name + "." + Name; }
	}

	/// <summary>
	/// A domain role: one end of a relationship, with the static helpers that read and change links.
	/// </summary>
	public partial class DomainRoleInfo
	{
		private readonly PropertyInfo property;
		private readonly DomainRoleAttribute attribute;

		internal DomainRoleInfo(DomainRelationshipInfo relationship, DomainRolePlayerInfo member)
		{
			this.DomainRelationship = relationship;
			this.Id = member.Id;
			this.Name = member.PropertyName;
			this.property = relationship.ImplementationClass.GetProperty(member.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			this.attribute = (DomainRoleAttribute)System.Attribute.GetCustomAttribute(property, typeof(DomainRoleAttribute));
		}

		/// <summary>The role's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The role's name.</summary>
		public string Name { get; private set; }
		/// <summary>The relationship.</summary>
		public DomainRelationshipInfo DomainRelationship { get; private set; }
		/// <summary>Whether this is the source role.</summary>
		public bool IsSource { get { return attribute.Order == DomainRoleOrder.Source; } }
		/// <summary>The name of the property the role player has for its counterparts.</summary>
		public string PropertyName { get { return attribute.PropertyName; } }
		/// <summary>How many links the role player may have in this role.</summary>
		public Multiplicity Multiplicity { get { return attribute.Multiplicity; } }
		/// <summary>Whether deleting the link deletes this role's player.</summary>
		public bool PropagatesDelete { get { return attribute.PropagatesDelete; } }
		/// <summary>What copying this role's player takes along.</summary>
		public PropagatesCopyOption PropagatesCopy { get { return attribute.PropagatesCopy; } }
		/// <summary>Whether this role's player embeds the opposite one.</summary>
		public bool IsEmbedding { get { return DomainRelationship.IsEmbedding && IsSource; } }
		/// <summary>Whether this role's player is embedded by the opposite one.</summary>
		public bool IsEmbedded { get { return DomainRelationship.IsEmbedding && !IsSource; } }
		/// <summary>The class of the role's players.</summary>
		public DomainClassInfo RolePlayer
		{
			get { return DomainRelationship.DomainModel.Model.Store.DomainDataDirectory.GetDomainClass(property.PropertyType); }
		}
		/// <summary>The other role of the relationship.</summary>
		public DomainRoleInfo OppositeDomainRole
		{
			get { return DomainRelationship.DomainRoles.First(r => r != this); }
		}

		/// <summary>The links in which the element plays this role.</summary>
		public ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement element)
		{
			return element.LinksPlaying(this.Id).ToList().AsReadOnly();
		}

		/// <summary>The link's player of this role.</summary>
		public ModelElement GetRolePlayer(ElementLink link) { return link.GetRolePlayer(this.Id); }

		/// <summary>The link's player of the role.</summary>
		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId) { return link.GetRolePlayer(domainRoleId); }

		/// <summary>Replaces the link's player of the role.</summary>
		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			link.SetRolePlayer(link.Store.DomainDataDirectory.GetDomainRole(domainRoleId), rolePlayer);
		}

		/// <summary>The links of the given type in which the element plays the role.</summary>
		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			return element.LinksPlaying(domainRoleId).OfType<T>().ToList().AsReadOnly();
		}

		/// <summary>The links in which the element plays the role.</summary>
		public static ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement element, Guid domainRoleId)
		{
			return element.LinksPlaying(domainRoleId).ToList().AsReadOnly();
		}

		/// <summary>The element linked to the element, which plays the role (a role whose opposite is single); or null.</summary>
		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			ElementLink link = element.LinksPlaying(domainRoleId).FirstOrDefault();
			return link == null ? null : link.GetRolePlayer(element.Store.DomainDataDirectory.GetDomainRole(domainRoleId).OppositeDomainRole.Id);
		}

		/// <summary>
		/// Links the element, which plays the role, to the given element: the existing link takes the
		/// new opposite role player, or a link is created; null deletes the existing link.
		/// </summary>
		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement value)
		{
			DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			DomainRoleInfo opposite = role.OppositeDomainRole;
			ElementLink link = element.LinksPlaying(domainRoleId).FirstOrDefault();
			if (link == null)
			{
				if (value != null)
				{
					element.Store.ElementFactory.CreateElementLink(role.DomainRelationship, null, new RoleAssignment(role.Id, element), new RoleAssignment(opposite.Id, value));
				}
			}
			else if (value == null)
			{
				link.Delete();
			}
			else if (link.GetRolePlayer(opposite.Id) != value)
			{
				link.SetRolePlayer(opposite, value);
			}
		}

		/// <summary>The role's name.</summary>
		public override string ToString() { return DomainRelationship.Name + "." + Name; }
	}

	#endregion

	#region Elements and links

	/// <summary>
	/// An element of a store.
	/// </summary>
	[DomainObjectId("5a8b3c6d-1e2f-4a5b-8c7d-9e0f1a2b3c4d")]
	public partial class ModelElement
	{
		/// <summary>The id of the ModelElement domain class.</summary>
		public static readonly Guid DomainClassId = new Guid("5a8b3c6d-1e2f-4a5b-8c7d-9e0f1a2b3c4d");

		private readonly Dictionary<Guid, List<ElementLink>> links = new Dictionary<Guid, List<ElementLink>>();

		/// <summary>
		/// Creates the element in the partition, in the current transaction.
		/// </summary>
		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			this.Partition = partition;
			this.Store = partition.Store;
			Transaction transaction = this.Store.TransactionManager.CheckActive();
			this.Id = Guid.NewGuid();
			List<PropertyAssignment> values = new List<PropertyAssignment>();
			foreach (PropertyAssignment assignment in propertyAssignments ?? new PropertyAssignment[0])
			{
				if (assignment.PropertyId == ElementFactory.IdPropertyAssignment) this.Id = (Guid)assignment.Value;
				else values.Add(assignment);
			}
			this.creating = true;
			foreach (PropertyAssignment assignment in values)
			{
				this.Store.DomainDataDirectory.GetDomainProperty(assignment.PropertyId).SetValue(this, assignment.Value);
			}
			this.creating = false;
			if (!(this is ElementLink))
			{
				transaction.ElementAdded(this);
			}
		}

		private bool creating;

		/// <summary>The element's id.</summary>
		public Guid Id { get; private set; }
		/// <summary>The store.</summary>
		public Store Store { get; private set; }
		/// <summary>The partition.</summary>
		public Partition Partition { get; private set; }
		/// <summary>Whether the element has been deleted.</summary>
		public bool IsDeleted { get; internal set; }
		/// <summary>Whether the element was created through a prototype merge and is still being merged.</summary>
		internal bool Creating { get { return creating; } }

		/// <summary>The element's domain class.</summary>
		public DomainClassInfo GetDomainClass()
		{
			return this.Store.DomainDataDirectory.GetDomainClass(this.GetType());
		}

		internal IEnumerable<ElementLink> LinksPlaying(Guid domainRoleId)
		{
			List<ElementLink> list;
			return links.TryGetValue(domainRoleId, out list) ? list.ToList() : Enumerable.Empty<ElementLink>();
		}

		internal List<ElementLink> LinkList(Guid domainRoleId)
		{
			List<ElementLink> list;
			if (!links.TryGetValue(domainRoleId, out list))
			{
				links[domainRoleId] = list = new List<ElementLink>();
			}
			return list;
		}

		/// <summary>Every link in which this element plays a role.</summary>
		internal IEnumerable<KeyValuePair<Guid, ElementLink>> AllLinks
		{
			get { return links.SelectMany(pair => pair.Value.Select(l => new KeyValuePair<Guid, ElementLink>(pair.Key, l))).ToList(); }
		}

		/// <summary>The elements linked to this one, which plays the role.</summary>
		protected TCollection GetRoleCollection<TCollection, TElement>(Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			return GetRoleCollection<TCollection, TElement>(this, domainRoleId);
		}

		/// <summary>The elements linked to the element, which plays the role.</summary>
		public static TCollection GetRoleCollection<TCollection, TElement>(ModelElement element, Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			return (TCollection)Activator.CreateInstance(typeof(TCollection), element, domainRoleId);
		}

		/// <summary>Deletes the element with what its delete closure takes along.</summary>
		public void Delete()
		{
			this.Delete(new Guid[0]);
		}

		/// <summary>Deletes the element; the role players of the given roles are not taken along.</summary>
		public virtual void Delete(params Guid[] domainRolesToNotPropagate)
		{
			if (this.IsDeleted) return;
			this.Store.TransactionManager.CheckActive().Delete(this, domainRolesToNotPropagate);
		}

		#region Merge

		/// <summary>Whether a prototype's root may be merged into this element.</summary>
		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			return false;
		}

		/// <summary>Links a merged element to this one.</summary>
		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
		}

		/// <summary>Unlinks a merged element from this one.</summary>
		protected virtual void MergeDisconnect(ModelElement sourceElement)
		{
		}

		internal bool CallCanMerge(ProtoElementBase rootElement, ElementGroupPrototype prototype) { return CanMerge(rootElement, prototype); }
		internal void CallMergeRelate(ModelElement sourceElement, ElementGroup group) { MergeRelate(sourceElement, group); }

		#endregion

		/// <summary>The class name and, where the element has one, its name.</summary>
		public override string ToString()
		{
			if (this.IsDeleted) return GetType().Name;
			DomainPropertyInfo name = GetDomainClass().NameDomainProperty;
			return name == null ? GetType().Name : GetType().Name + " " + name.GetValue(this);
		}
	}

	/// <summary>
	/// A link of a domain relationship between two elements.
	/// </summary>
	[DomainObjectId("6b9c4d7e-2f30-4b6c-9d8e-0f1a2b3c4d5e")]
	public partial class ElementLink : ModelElement
	{
		/// <summary>The id of the ElementLink domain class.</summary>
		public static new readonly Guid DomainClassId = new Guid("6b9c4d7e-2f30-4b6c-9d8e-0f1a2b3c4d5e");

		private readonly Dictionary<Guid, ModelElement> rolePlayers = new Dictionary<Guid, ModelElement>();

		/// <summary>
		/// Creates the link between the given role players, in the current transaction.
		/// </summary>
		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
			foreach (RoleAssignment assignment in roleAssignments)
			{
				if (assignment.RolePlayer != null)
				{
					rolePlayers[assignment.DomainRoleId] = assignment.RolePlayer;
				}
				else if (!assignment.IsPlaceholder && assignment.RolePlayerMoniker == null)
				{
					throw new ArgumentNullException("roleAssignments", "A role player is null.");
				}
			}
			this.Store.TransactionManager.CurrentTransaction.ElementAdded(this);
			// A player given by moniker is set once the file is read and the moniker resolved.
			foreach (RoleAssignment assignment in roleAssignments)
			{
				if (assignment.RolePlayerMoniker != null)
				{
					DomainRoleInfo.SetRolePlayerMoniker(this, assignment.DomainRoleId, assignment.RolePlayerMoniker);
				}
			}
		}

		/// <summary>The role players, source first.</summary>
		public ReadOnlyCollection<ModelElement> LinkedElements
		{
			get { return GetDomainRelationship().DomainRoles.Select(r => GetRolePlayer(r.Id)).ToList().AsReadOnly(); }
		}

		/// <summary>The link's relationship.</summary>
		public DomainRelationshipInfo GetDomainRelationship()
		{
			return (DomainRelationshipInfo)GetDomainClass();
		}

		internal IEnumerable<KeyValuePair<Guid, ModelElement>> RolePlayers { get { return rolePlayers.ToList(); } }

		internal ModelElement GetRolePlayer(Guid domainRoleId)
		{
			ModelElement player;
			return rolePlayers.TryGetValue(domainRoleId, out player) ? player : null;
		}

		internal void Attach()
		{
			foreach (KeyValuePair<Guid, ModelElement> pair in rolePlayers)
			{
				pair.Value.LinkList(pair.Key).Add(this);
			}
		}

		internal void Detach()
		{
			foreach (KeyValuePair<Guid, ModelElement> pair in rolePlayers)
			{
				pair.Value.LinkList(pair.Key).Remove(this);
			}
		}

		internal void SetRolePlayer(DomainRoleInfo role, ModelElement newRolePlayer)
		{
			Transaction transaction = this.Store.TransactionManager.CheckActive();
			ModelElement oldRolePlayer = GetRolePlayer(role.Id);
			if (oldRolePlayer == newRolePlayer) return;
			transaction.RolePlayerChanged(this, role, oldRolePlayer, newRolePlayer);
		}

		internal void ReplaceRolePlayer(Guid roleId, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			if (oldRolePlayer != null) oldRolePlayer.LinkList(roleId).Remove(this);
			if (newRolePlayer == null)
			{
				// Undoing the setting of a player the link was created without.
				rolePlayers.Remove(roleId);
				return;
			}
			rolePlayers[roleId] = newRolePlayer;
			newRolePlayer.LinkList(roleId).Add(this);
		}
	}

	/// <summary>
	/// An element that extends another with data of an extension model.
	/// </summary>
	[DomainObjectId("7cad5e8f-3041-4c7d-8e9f-1a2b3c4d5e6f")]
	public abstract partial class ExtensionElement : ModelElement
	{
		/// <summary>Creates the extension element.</summary>
		protected ExtensionElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
	}

	/// <summary>
	/// The elements linked to an element through a role, in link order. Adding creates a link;
	/// removing deletes it.
	/// </summary>
	public partial class LinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		private readonly ModelElement sourceElement;
		private readonly DomainRoleInfo sourceRole;

		/// <summary>The elements linked to the element, which plays the role.</summary>
		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			this.sourceElement = sourceElement;
			this.sourceRole = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		/// <summary>The element whose counterparts these are.</summary>
		public ModelElement SourceElement { get { return sourceElement; } }
		/// <summary>The role the source element plays.</summary>
		public DomainRoleInfo SourceDomainRole { get { return sourceRole; } }

		private List<ElementLink> Links { get { return sourceElement.LinksPlaying(sourceRole.Id).ToList(); } }

		private List<T> Items
		{
			get { return Links.Select(l => (T)l.GetRolePlayer(sourceRole.OppositeDomainRole.Id)).ToList(); }
		}

		/// <summary>The number of linked elements.</summary>
		public int Count { get { return Links.Count; } }
		/// <summary>False.</summary>
		public bool IsReadOnly { get { return false; } }

		/// <summary>The element at the index.</summary>
		public T this[int index]
		{
			get { return Items[index]; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>Links the element at the end.</summary>
		public void Add(T item)
		{
			sourceElement.Store.ElementFactory.CreateElementLink(sourceRole.DomainRelationship, null,
				new RoleAssignment(sourceRole.Id, sourceElement), new RoleAssignment(sourceRole.OppositeDomainRole.Id, item));
		}

		/// <summary>Links the element and moves it to the index.</summary>
		public void Insert(int index, T item)
		{
			Add(item);
			Move(Count - 1, index);
		}

		/// <summary>Deletes the first link to the element.</summary>
		public bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index < 0) return false;
			RemoveAt(index);
			return true;
		}

		/// <summary>Deletes the link at the index.</summary>
		public void RemoveAt(int index)
		{
			Links[index].Delete(sourceRole.Id, sourceRole.OppositeDomainRole.Id);
		}

		/// <summary>Deletes every link.</summary>
		public void Clear()
		{
			foreach (ElementLink link in Links) link.Delete(sourceRole.Id, sourceRole.OppositeDomainRole.Id);
		}

		/// <summary>Moves the element at one index to another.</summary>
		public void Move(int oldIndex, int newIndex)
		{
			if (oldIndex == newIndex) return;
			sourceElement.Store.TransactionManager.CheckActive().RolePlayerMoved(sourceElement, sourceRole, oldIndex, newIndex);
		}

		/// <summary>Moves the element to the index.</summary>
		public void Move(T item, int newIndex)
		{
			Move(IndexOf(item), newIndex);
		}

		/// <summary>Whether the element is linked.</summary>
		public bool Contains(T item) { return Items.Contains(item); }
		/// <summary>The element's index, or -1.</summary>
		public int IndexOf(T item) { return Items.IndexOf(item); }
		/// <summary>Copies the elements.</summary>
		public void CopyTo(T[] array, int arrayIndex) { Items.CopyTo(array, arrayIndex); }
		/// <summary>The elements, as they are now.</summary>
		public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		int IList.Add(object value) { Add((T)value); return Count - 1; }
		bool IList.Contains(object value) { return Contains(value as T); }
		int IList.IndexOf(object value) { return IndexOf(value as T); }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }
		void IList.Remove(object value) { Remove((T)value); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
	}

	#endregion

	#region Property value handlers

	/// <summary>
	/// Reads and writes a domain property's value, raising the change in the store.
	/// </summary>
	public abstract partial class DomainPropertyValueHandler
	{
		/// <summary>The property's id.</summary>
		public abstract Guid DomainPropertyId { get; }
		internal abstract object GetValueAsObject(ModelElement element);
		internal abstract void SetValueAsObject(ModelElement element, object value);
	}

	/// <summary>
	/// The typed value handler the generated property handlers derive from.
	/// </summary>
	public abstract partial class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		/// <summary>The element's value.</summary>
		public abstract TValue GetValue(TElement element);
		/// <summary>Sets the element's value.</summary>
		public abstract void SetValue(TElement element, TValue newValue);

		internal override object GetValueAsObject(ModelElement element) { return GetValue((TElement)element); }
		internal override void SetValueAsObject(ModelElement element, object value) { SetValue((TElement)element, (TValue)value); }

		/// <summary>Called before the value changes.</summary>
		protected virtual void OnValueChanging(TElement element, TValue oldValue, TValue newValue) { }
		/// <summary>Called after the value changed.</summary>
		protected virtual void OnValueChanged(TElement element, TValue oldValue, TValue newValue) { }

		/// <summary>Checks that the change may be made.</summary>
		protected void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			if (!element.Creating) element.Store.TransactionManager.CheckActive();
			OnValueChanging(element, oldValue, newValue);
		}

		/// <summary>Records the change so it can be undone, and fires the change rules.</summary>
		protected void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			OnValueChanged(element, oldValue, newValue);
			if (element.Creating) return;
			Transaction transaction = element.Store.TransactionManager.CurrentTransaction;
			transaction.PropertyChanged(element, element.Store.DomainDataDirectory.GetDomainProperty(this.DomainPropertyId),
				() => this.Restore(element, oldValue));
		}

		private void Restore(TElement element, TValue value)
		{
			TransactionManager manager = element.Store.TransactionManager;
			manager.Undoing = true;
			try
			{
				SetValue(element, value);
			}
			finally
			{
				manager.Undoing = false;
			}
		}
	}

	#endregion

	#region Transactions

	/// <summary>
	/// Begins transactions and knows the current one.
	/// </summary>
	public partial class TransactionManager
	{
		private readonly Store store;

		internal TransactionManager(Store store) { this.store = store; }

		/// <summary>The innermost open transaction, or null.</summary>
		public Transaction CurrentTransaction { get; internal set; }
		/// <summary>Whether a transaction is open.</summary>
		public bool InTransaction { get { return CurrentTransaction != null; } }
		internal bool Undoing { get; set; }

		/// <summary>Begins a transaction, nested in the current one if there is one.</summary>
		public Transaction BeginTransaction(string transactionName)
		{
			return BeginTransaction(transactionName, false);
		}

		/// <summary>Begins a transaction; a serializing one marks a model being loaded.</summary>
		public Transaction BeginTransaction(string transactionName, bool isSerializing)
		{
			Transaction transaction = new Transaction(store, CurrentTransaction, transactionName, isSerializing);
			CurrentTransaction = transaction;
			return transaction;
		}

		/// <summary>Begins a transaction.</summary>
		public Transaction BeginTransaction()
		{
			return BeginTransaction(string.Empty, false);
		}

		internal Transaction CheckActive()
		{
			if (CurrentTransaction == null && !Undoing)
			{
				throw new InvalidOperationException("The store can only be changed inside a transaction.");
			}
			return CurrentTransaction ?? Transaction.Detached;
		}
	}

	/// <summary>
	/// Data that the code starting a transaction hands to the code running in it.
	/// </summary>
	public partial class TransactionContext
	{
		/// <summary>Entries by key.</summary>
		public IDictionary<object, object> ContextInfo { get; private set; }

		internal TransactionContext() { ContextInfo = new Dictionary<object, object>(); }
	}

	/// <summary>
	/// A unit of change: commit keeps it (and fires the pending rules), rollback undoes it.
	/// </summary>
	public partial class Transaction : IDisposable
	{
		internal static readonly Transaction Detached = new Transaction(null, null, "undo", false);

		private readonly Store store;
		private readonly List<System.Action> undo = new List<System.Action>();
		private readonly List<PendingRule> localRules = new List<PendingRule>();
		private readonly List<PendingRule> topLevelRules;
		private readonly List<KeyValuePair<Transaction, System.Action>> events;
		private int sequence;

		internal Transaction(Store store, Transaction parent, string name, bool isSerializing)
		{
			this.store = store;
			this.Parent = parent;
			this.Name = name;
			this.isSerializing = isSerializing;
			this.Context = parent == null ? new TransactionContext() : parent.Context;
			this.topLevelRules = parent == null ? new List<PendingRule>() : parent.topLevelRules;
			this.events = parent == null ? new List<KeyValuePair<Transaction, System.Action>>() : parent.events;
			this.IsActive = true;
		}

		private readonly bool isSerializing;

		/// <summary>The transaction's name.</summary>
		public string Name { get; private set; }
		/// <summary>The enclosing transaction, or null.</summary>
		public Transaction Parent { get; private set; }
		/// <summary>The outermost transaction.</summary>
		public Transaction TopLevelTransaction { get { return Parent == null ? this : Parent.TopLevelTransaction; } }
		/// <summary>Whether this transaction or an enclosing one loads a model.</summary>
		public bool IsSerializing { get { return isSerializing || (Parent != null && Parent.IsSerializing); } }
		/// <summary>Context shared by the transaction and those nested in it.</summary>
		public TransactionContext Context { get; private set; }
		/// <summary>Whether the transaction is still open.</summary>
		public bool IsActive { get; private set; }
		/// <summary>The store.</summary>
		public Store Store { get { return store; } }

		/// <summary>
		/// Keeps the changes: fires the rules waiting for this commit, then, for the outermost
		/// transaction, raises the store's events.
		/// </summary>
		public void Commit()
		{
			CheckCurrent();
			FireRules(localRules);
			if (Parent == null) FireRules(topLevelRules);
			IsActive = false;
			store.TransactionManager.CurrentTransaction = Parent;
			if (Parent != null)
			{
				// What this transaction did is now the enclosing one's, to keep or undo.
				Parent.undo.AddRange(undo);
				foreach (PendingRule rule in topLevelRules.Where(r => r.Owner == this)) rule.Owner = Parent;
				for (int i = 0; i < events.Count; i++)
				{
					if (events[i].Key == this) events[i] = new KeyValuePair<Transaction, System.Action>(Parent, events[i].Value);
				}
				return;
			}
			foreach (KeyValuePair<Transaction, System.Action> raise in events.ToList()) raise.Value();
			events.Clear();
		}

		/// <summary>Undoes every change the transaction made, last first.</summary>
		public void Rollback()
		{
			CheckCurrent();
			store.TransactionManager.Undoing = true;
			try
			{
				for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
			}
			finally
			{
				store.TransactionManager.Undoing = false;
			}
			undo.Clear();
			topLevelRules.RemoveAll(r => r.Owner == this);
			events.RemoveAll(e => e.Key == this);
			IsActive = false;
			store.TransactionManager.CurrentTransaction = Parent;
		}

		/// <summary>Rolls back a transaction that was not committed.</summary>
		public void Dispose()
		{
			if (IsActive) Rollback();
		}

		private void CheckCurrent()
		{
			if (!IsActive || store.TransactionManager.CurrentTransaction != this)
			{
				throw new InvalidOperationException("Only the innermost open transaction can be committed or rolled back.");
			}
		}

		#region Changes

		private bool Recording { get { return store != null && !store.TransactionManager.Undoing; } }

		internal void ElementAdded(ModelElement element)
		{
			ElementLink link = element as ElementLink;
			element.Store.ElementDirectory.Add(element);
			if (link != null) link.Attach();
			if (!Recording) return;
			undo.Add(() => Remove(element));
			ElementAddedEventArgs args = new ElementAddedEventArgs(element);
			Queue<AddRule>(element, rule => rule.ElementAdded(args));
			Raise(store.EventManagerDirectory.ElementAdded, element, args);
		}

		private static void Remove(ModelElement element)
		{
			ElementLink link = element as ElementLink;
			if (link != null) link.Detach();
			element.Store.ElementDirectory.Remove(element);
			element.IsDeleted = true;
		}

		private static void Restore(ModelElement element)
		{
			element.IsDeleted = false;
			element.Store.ElementDirectory.Add(element);
			ElementLink link = element as ElementLink;
			if (link != null) link.Attach();
		}

		internal void PropertyChanged(ModelElement element, DomainPropertyInfo property, System.Action restore)
		{
			if (!Recording) return;
			undo.Add(restore);
			ElementPropertyChangedEventArgs args = new ElementPropertyChangedEventArgs(element, property);
			Queue<ChangeRule>(element, rule => rule.ElementPropertyChanged(args));
			Raise(store.EventManagerDirectory.ElementPropertyChanged, element, args);
		}

		internal void RolePlayerChanged(ElementLink link, DomainRoleInfo role, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			link.ReplaceRolePlayer(role.Id, oldRolePlayer, newRolePlayer);
			undo.Add(() => link.ReplaceRolePlayer(role.Id, newRolePlayer, oldRolePlayer));
			RolePlayerChangedEventArgs args = new RolePlayerChangedEventArgs(link, role, oldRolePlayer, newRolePlayer);
			Queue<RolePlayerChangeRule>(link, rule => rule.RolePlayerChanged(args));
			Raise(store.EventManagerDirectory.RolePlayerChanged, link, args);
		}

		internal void RolePlayerMoved(ModelElement sourceElement, DomainRoleInfo sourceRole, int oldIndex, int newIndex)
		{
			List<ElementLink> list = sourceElement.LinkList(sourceRole.Id);
			ElementLink link = list[oldIndex];
			System.Action<int, int> move = (from, to) => { ElementLink moved = list[from]; list.RemoveAt(from); list.Insert(to, moved); };
			move(oldIndex, newIndex);
			undo.Add(() => move(newIndex, oldIndex));
			RolePlayerOrderChangedEventArgs args = new RolePlayerOrderChangedEventArgs(link, sourceElement, sourceRole);
			Queue<RolePlayerPositionChangeRule>(link, rule => rule.RolePlayerPositionChanged(args));
			Raise(store.EventManagerDirectory.RolePlayerOrderChanged, link, args);
		}

		internal void Delete(ModelElement root, Guid[] rolesToNotPropagate)
		{
			List<ModelElement> doomed = DeleteClosure(root, rolesToNotPropagate);
			foreach (ModelElement element in doomed)
			{
				ElementDeletingEventArgs deleting = new ElementDeletingEventArgs(element);
				foreach (RuleManager.Registration registration in store.RuleManager.RulesFor<DeletingRule>(element))
				{
					((DeletingRule)registration.Rule).ElementDeleting(deleting);
				}
			}
			foreach (ModelElement element in doomed.OrderBy(e => e is ElementLink ? 0 : 1).ToList())
			{
				if (element.IsDeleted) continue;
				Remove(element);
				undo.Add(() => Restore(element));
				ElementDeletedEventArgs args = new ElementDeletedEventArgs(element);
				Queue<DeleteRule>(element, rule => rule.ElementDeleted(args));
				Raise(store.EventManagerDirectory.ElementDeleted, element, args);
			}
		}

		private List<ModelElement> DeleteClosure(ModelElement root, Guid[] rolesToNotPropagate)
		{
			ChainingElementVisitorFilter filter = new ChainingElementVisitorFilter();
			foreach (DomainModel model in store.DomainModels)
			{
				IElementVisitorFilter modelFilter = model.GetClosureFilter(ClosureType.DeleteClosure, new ModelElement[] { root });
				if (modelFilter != null) filter.AddFilter(modelFilter);
			}
			List<ModelElement> doomed = new List<ModelElement>();
			Stack<ModelElement> pending = new Stack<ModelElement>();
			pending.Push(root);
			ElementWalker walker = new ElementWalker(null, filter);
			while (pending.Count > 0)
			{
				ModelElement element = pending.Pop();
				if (doomed.Contains(element) || element.IsDeleted) continue;
				doomed.Add(element);
				ElementLink asLink = element as ElementLink;
				if (asLink != null)
				{
					foreach (KeyValuePair<Guid, ModelElement> player in asLink.RolePlayers)
					{
						if (rolesToNotPropagate.Contains(player.Key) || doomed.Contains(player.Value)) continue;
						DomainRoleInfo role = store.DomainDataDirectory.GetDomainRole(player.Key);
						if (filter.ShouldVisitRolePlayer(walker, element, asLink, role, player.Value) == VisitorFilterResult.Yes)
						{
							pending.Push(player.Value);
						}
					}
				}
				foreach (KeyValuePair<Guid, ElementLink> played in element.AllLinks)
				{
					// A link cannot outlive a role player.
					pending.Push(played.Value);
				}
			}
			return doomed;
		}

		#endregion

		#region Rules and events

		private sealed class PendingRule
		{
			public Transaction Owner;
			public RuleManager.Registration Registration;
			public System.Action Fire;
			public int Sequence;
		}

		private void Queue<TRule>(ModelElement element, System.Action<TRule> fire) where TRule : Rule
		{
			foreach (RuleManager.Registration registration in store.RuleManager.RulesFor<TRule>(element))
			{
				TRule rule = (TRule)registration.Rule;
				// A rule whose element has since been deleted does not fire, but for the delete rules.
				System.Action call = () => { if (registration.Enabled && (rule is DeleteRule || !element.IsDeleted)) fire(rule); };
				switch (registration.FireTime)
				{
					case TimeToFire.Inline:
						call();
						break;
					case TimeToFire.LocalCommit:
						localRules.Add(new PendingRule { Owner = this, Registration = registration, Fire = call, Sequence = sequence++ });
						break;
					default:
						topLevelRules.Add(new PendingRule { Owner = this, Registration = registration, Fire = call, Sequence = TopLevelTransaction.sequence++ });
						break;
				}
			}
		}

		private static void FireRules(List<PendingRule> pending)
		{
			while (pending.Count > 0)
			{
				PendingRule next = pending.OrderBy(r => r.Registration.Priority).ThenBy(r => r.Sequence).First();
				pending.Remove(next);
				next.Fire();
			}
		}

		private void Raise<TArgs>(EventManager<TArgs> manager, ModelElement element, TArgs args) where TArgs : EventArgs
		{
			events.Add(new KeyValuePair<Transaction, System.Action>(this, () => manager.Raise(element, args)));
		}

		#endregion
	}

	#endregion

	#region Rules

	/// <summary>
	/// A piece of code the store runs when elements of the class in its RuleOn attribute change.
	/// </summary>
	public abstract partial class Rule
	{
	}

	/// <summary>Runs when an element is added.</summary>
	public abstract partial class AddRule : Rule
	{
		/// <summary>The element was added.</summary>
		public virtual void ElementAdded(ElementAddedEventArgs e) { }
	}

	/// <summary>Runs when an element has been deleted.</summary>
	public abstract partial class DeleteRule : Rule
	{
		/// <summary>The element was deleted.</summary>
		public virtual void ElementDeleted(ElementDeletedEventArgs e) { }
	}

	/// <summary>Runs as an element is being deleted, while it is still whole.</summary>
	public abstract partial class DeletingRule : Rule
	{
		/// <summary>The element is being deleted.</summary>
		public virtual void ElementDeleting(ElementDeletingEventArgs e) { }
	}

	/// <summary>Runs when a domain property's value changes.</summary>
	public abstract partial class ChangeRule : Rule
	{
		/// <summary>The property changed.</summary>
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { }
	}

	/// <summary>Runs when a link's role player is replaced.</summary>
	public abstract partial class RolePlayerChangeRule : Rule
	{
		/// <summary>The role player was replaced.</summary>
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { }
	}

	/// <summary>Runs when a link moves within its role player's ordered links.</summary>
	public abstract partial class RolePlayerPositionChangeRule : Rule
	{
		/// <summary>The link moved.</summary>
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { }
	}

	/// <summary>
	/// The rules of the loaded domain models, and which of them are enabled.
	/// </summary>
	public partial class RuleManager
	{
		internal sealed class Registration
		{
			public Rule Rule;
			public Type On;
			public TimeToFire FireTime;
			public int Priority;
			public bool Enabled;
		}

		private readonly Store store;
		private readonly List<Registration> registrations = new List<Registration>();

		internal RuleManager(Store store) { this.store = store; }

		internal void RegisterRules(DomainModel model)
		{
			foreach (Type type in model.AllTypes.Where(t => typeof(Rule).IsAssignableFrom(t)))
			{
				Rule rule = (Rule)Activator.CreateInstance(type, true);
				foreach (RuleOnAttribute on in type.GetCustomAttributes(typeof(RuleOnAttribute), false))
				{
					registrations.Add(new Registration { Rule = rule, On = on.TypeRuleIsDefinedOn, FireTime = on.FireTime, Priority = on.Priority, Enabled = !on.InitiallyDisabled });
				}
			}
		}

		internal IEnumerable<Registration> RulesFor<TRule>(ModelElement element) where TRule : Rule
		{
			return registrations.Where(r => r.Enabled && r.Rule is TRule && r.On.IsInstanceOfType(element)).ToList();
		}

		/// <summary>Enables the rule of the type.</summary>
		public void EnableRule(Type ruleType)
		{
			foreach (Registration registration in registrations.Where(r => r.Rule.GetType() == ruleType)) registration.Enabled = true;
		}

		/// <summary>Disables the rule of the type.</summary>
		public void DisableRule(Type ruleType)
		{
			foreach (Registration registration in registrations.Where(r => r.Rule.GetType() == ruleType)) registration.Enabled = false;
		}

	}

	#endregion

	#region Event arguments and store events

	/// <summary>An element was added.</summary>
	public partial class ElementAddedEventArgs : EventArgs
	{
		/// <summary>The element.</summary>
		public ElementAddedEventArgs(ModelElement element) { this.ModelElement = element; }
		/// <summary>The element.</summary>
		public ModelElement ModelElement { get; private set; }
	}

	/// <summary>An element was deleted.</summary>
	public partial class ElementDeletedEventArgs : EventArgs
	{
		/// <summary>The element.</summary>
		public ElementDeletedEventArgs(ModelElement element) { this.ModelElement = element; }
		/// <summary>The element.</summary>
		public ModelElement ModelElement { get; private set; }
	}

	/// <summary>An element is being deleted.</summary>
	public partial class ElementDeletingEventArgs : EventArgs
	{
		/// <summary>The element.</summary>
		public ElementDeletingEventArgs(ModelElement element) { this.ModelElement = element; }
		/// <summary>The element.</summary>
		public ModelElement ModelElement { get; private set; }
	}

	/// <summary>A domain property's value changed.</summary>
	public partial class ElementPropertyChangedEventArgs : EventArgs
	{
		/// <summary>The change.</summary>
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty)
		{
			this.ModelElement = element;
			this.DomainProperty = domainProperty;
		}
		/// <summary>The element.</summary>
		public ModelElement ModelElement { get; private set; }
		/// <summary>The property.</summary>
		public DomainPropertyInfo DomainProperty { get; private set; }
	}

	/// <summary>A link's role player was replaced.</summary>
	public partial class RolePlayerChangedEventArgs : EventArgs
	{
		/// <summary>The change.</summary>
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo domainRole, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			this.ElementLink = link;
			this.DomainRole = domainRole;
			this.OldRolePlayer = oldRolePlayer;
			this.NewRolePlayer = newRolePlayer;
		}
		/// <summary>The link.</summary>
		public ElementLink ElementLink { get; private set; }
		/// <summary>The role whose player changed.</summary>
		public DomainRoleInfo DomainRole { get; private set; }
		/// <summary>The former player.</summary>
		public ModelElement OldRolePlayer { get; private set; }
		/// <summary>The new player.</summary>
		public ModelElement NewRolePlayer { get; private set; }
		/// <summary>The link's relationship.</summary>
		public DomainRelationshipInfo DomainRelationship { get { return DomainRole.DomainRelationship; } }
	}

	/// <summary>A link moved within its role player's ordered links.</summary>
	public partial class RolePlayerOrderChangedEventArgs : EventArgs
	{
		/// <summary>The move.</summary>
		public RolePlayerOrderChangedEventArgs(ElementLink link, ModelElement sourceElement, DomainRoleInfo sourceDomainRole)
		{
			this.ElementLink = link;
			this.SourceElement = sourceElement;
			this.SourceDomainRole = sourceDomainRole;
		}
		/// <summary>The link that moved.</summary>
		public ElementLink ElementLink { get; private set; }
		/// <summary>The element whose links are ordered.</summary>
		public ModelElement SourceElement { get; private set; }
		/// <summary>The role the source element plays.</summary>
		public DomainRoleInfo SourceDomainRole { get; private set; }
		/// <summary>The link's relationship.</summary>
		public DomainRelationshipInfo DomainRelationship { get { return SourceDomainRole.DomainRelationship; } }
		/// <summary>The opposite role.</summary>
		public DomainRoleInfo CounterpartDomainRole { get { return SourceDomainRole.OppositeDomainRole; } }
		/// <summary>The element at the other end of the link that moved.</summary>
		public ModelElement CounterpartRolePlayer { get { return ElementLink.GetRolePlayer(CounterpartDomainRole.Id); } }
	}

	/// <summary>
	/// Handlers of one kind of store event, for every class or for one class and its subclasses.
	/// </summary>
	public partial class EventManager<TArgs> where TArgs : EventArgs
	{
		private readonly List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>> handlers = new List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>>();

		/// <summary>Adds a handler for every element.</summary>
		public void Add(EventHandler<TArgs> handler) { Add(null, handler); }

		/// <summary>Adds a handler for elements of the class.</summary>
		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			handlers.Add(new KeyValuePair<DomainClassInfo, EventHandler<TArgs>>(domainClass, handler));
		}

		/// <summary>Removes a handler.</summary>
		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			handlers.RemoveAll(h => h.Key == domainClass && h.Value == handler);
		}

		/// <summary>Removes a handler added for every element.</summary>
		public void Remove(EventHandler<TArgs> handler) { Remove(null, handler); }

		internal void Raise(ModelElement element, TArgs args)
		{
			foreach (KeyValuePair<DomainClassInfo, EventHandler<TArgs>> handler in handlers.ToList())
			{
				if (handler.Key == null || handler.Key.ImplementationClass.IsInstanceOfType(element))
				{
					handler.Value(element, args);
				}
			}
		}
	}

	/// <summary>
	/// The store's events, raised after the outermost transaction commits.
	/// </summary>
	public partial class EventManagerDirectory
	{
		internal EventManagerDirectory()
		{
			ElementAdded = new EventManager<ElementAddedEventArgs>();
			ElementDeleted = new EventManager<ElementDeletedEventArgs>();
			ElementPropertyChanged = new EventManager<ElementPropertyChangedEventArgs>();
			RolePlayerChanged = new EventManager<RolePlayerChangedEventArgs>();
			RolePlayerOrderChanged = new EventManager<RolePlayerOrderChangedEventArgs>();
		}

		/// <summary>Elements added.</summary>
		public EventManager<ElementAddedEventArgs> ElementAdded { get; private set; }
		/// <summary>Elements deleted.</summary>
		public EventManager<ElementDeletedEventArgs> ElementDeleted { get; private set; }
		/// <summary>Property values changed.</summary>
		public EventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; private set; }
		/// <summary>Role players replaced.</summary>
		public EventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; private set; }
		/// <summary>Links reordered.</summary>
		public EventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; private set; }
	}

	#endregion

	#region Walkers and closures

	/// <summary>
	/// Says which links and role players a walk from an element takes.
	/// </summary>
	public partial interface IElementVisitorFilter
	{
		/// <summary>Whether to walk the link in which the source element plays the role.</summary>
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);

		/// <summary>Whether to walk on from the link to its player of the target role.</summary>
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>
	/// Is shown each element a walk reaches.
	/// </summary>
	public partial interface IElementVisitor
	{
		/// <summary>Called before a walk starts.</summary>
		void StartTraverse(ElementWalker walker);

		/// <summary>Called after a walk ended.</summary>
		void EndTraverse(ElementWalker walker);

		/// <summary>Called once for each element reached; false ends the walk.</summary>
		bool Visit(ElementWalker walker, ModelElement element);
	}

	/// <summary>
	/// Asks several filters: any Never wins, then any Yes, else DoNotCare.
	/// </summary>
	public partial class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		/// <summary>Adds a filter to the chain.</summary>
		public void AddFilter(IElementVisitorFilter filter) { filters.Add(filter); }

		/// <summary>The filters' combined answer.</summary>
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(filters.Select(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship)));
		}

		/// <summary>The filters' combined answer.</summary>
		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(filters.Select(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer)));
		}

		private static VisitorFilterResult Combine(IEnumerable<VisitorFilterResult> answers)
		{
			List<VisitorFilterResult> list = answers.ToList();
			if (list.Contains(VisitorFilterResult.Never)) return VisitorFilterResult.Never;
			return list.Contains(VisitorFilterResult.Yes) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>
	/// The copy closure by each role's PropagatesCopy: a copied element takes along its links and,
	/// where the role says so, the elements at their other end.
	/// </summary>
	public partial class CopyClosureFilter : IElementVisitorFilter
	{
		/// <summary>Yes for links in roles that propagate copy.</summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.PropagatesCopy == PropagatesCopyOption.DoNotPropagateCopy ? VisitorFilterResult.DoNotCare : VisitorFilterResult.Yes;
		}

		/// <summary>Yes for the opposite players of roles that propagate copy to them.</summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.OppositeDomainRole.PropagatesCopy == PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>
	/// The core model's copy closure.
	/// </summary>
	public partial class CoreCopyClosure : CopyClosureFilter
	{
	}

	/// <summary>
	/// The core model's delete closure: a deleted link takes along the players of its roles that
	/// propagate delete.
	/// </summary>
	public partial class CoreDeleteClosure : IElementVisitorFilter
	{
		/// <summary>Every link of a deleted element goes with it.</summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}

		/// <summary>Yes for roles that propagate delete.</summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesDelete ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>
	/// Walks from elements along the links and role players its filter lets it take, showing each
	/// element reached, links included, once to its visitor.
	/// </summary>
	public partial class ElementWalker
	{
		private readonly IElementVisitor visitor;
		private readonly IElementVisitorFilter filter;
		private readonly HashSet<ModelElement> visited = new HashSet<ModelElement>();

		/// <summary>A walker with its visitor and filter; the visitor is shown links too.</summary>
		public ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter)
			: this(visitor, filter, true)
		{
		}

		/// <summary>A walker with its visitor and filter; whether the visitor is shown links too.</summary>
		protected ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
		{
			this.visitor = visitor;
			this.filter = filter;
			this.includeLinks = includeLinks;
		}

		private readonly bool includeLinks;

		/// <summary>The elements reached by the last walk, in the order reached.</summary>
		public IList<ModelElement> Visited { get { return visitedOrder.AsReadOnly(); } }
		private readonly List<ModelElement> visitedOrder = new List<ModelElement>();

		/// <summary>Walks from the element.</summary>
		public void DoTraverse(ModelElement element)
		{
			DoTraverse(new ModelElement[] { element });
		}

		/// <summary>Walks from each of the elements.</summary>
		public void DoTraverse(IEnumerable<ModelElement> elements)
		{
			visited.Clear();
			visitedOrder.Clear();
			if (visitor != null) visitor.StartTraverse(this);
			foreach (ModelElement element in elements)
			{
				if (!Walk(element)) break;
			}
			if (visitor != null) visitor.EndTraverse(this);
		}

		private bool Walk(ModelElement element)
		{
			if (!visited.Add(element)) return true;
			visitedOrder.Add(element);
			if (visitor != null && (includeLinks || !(element is ElementLink)) && !visitor.Visit(this, element)) return false;
			DomainDataDirectory directory = element.Store.DomainDataDirectory;
			foreach (KeyValuePair<Guid, ElementLink> played in element.AllLinks)
			{
				DomainRoleInfo sourceRole = directory.GetDomainRole(played.Key);
				ElementLink link = played.Value;
				if (visited.Contains(link) || filter.ShouldVisitRelationship(this, element, sourceRole, sourceRole.DomainRelationship, link) != VisitorFilterResult.Yes) continue;
				if (!Walk(link)) return false;
				DomainRoleInfo targetRole = sourceRole.OppositeDomainRole;
				ModelElement target = link.GetRolePlayer(targetRole.Id);
				if (!visited.Contains(target) && filter.ShouldVisitRolePlayer(this, element, link, targetRole, target) == VisitorFilterResult.Yes)
				{
					if (!Walk(target)) return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The element walker that goes down each branch before the next.
	/// </summary>
	public partial class DepthFirstElementWalker : ElementWalker
	{
		/// <summary>A walker with its visitor and filter; whether the visitor is shown links too.</summary>
		public DepthFirstElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
			: base(visitor, filter, includeLinks)
		{
		}
	}

	/// <summary>
	/// Walks from an element down its embedding links to the elements it embeds, at any depth.
	/// </summary>
	public partial class EmbeddingVisitorFilter : IElementVisitorFilter
	{
		/// <summary>Yes for the links in which the source element embeds another.</summary>
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.IsEmbedding ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		/// <summary>Yes for the embedded element.</summary>
		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.IsEmbedded ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	#endregion

	#region Element groups, prototypes and merge

	/// <summary>
	/// A set of elements and the links among them, that a prototype can be made of.
	/// </summary>
	public partial class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly List<ModelElement> roots = new List<ModelElement>();

		/// <summary>An empty group in the partition.</summary>
		public ElementGroup(Partition partition) { this.Partition = partition; }

		/// <summary>The partition.</summary>
		public Partition Partition { get; private set; }
		/// <summary>The elements and links of the group.</summary>
		public ReadOnlyCollection<ModelElement> Elements { get { return elements.AsReadOnly(); } }
		/// <summary>The elements added as roots.</summary>
		public ReadOnlyCollection<ModelElement> RootElements { get { return roots.AsReadOnly(); } }

		/// <summary>Adds the element as a root.</summary>
		public void Add(ModelElement element)
		{
			if (!roots.Contains(element)) roots.Add(element);
			if (!elements.Contains(element)) elements.Add(element);
		}

		/// <summary>Adds the element as a root, with what the copy closure takes along.</summary>
		public void AddGraph(ModelElement element, bool withEmbedded)
		{
			this.Add(element);
			if (!withEmbedded) return;
			ElementWalker walker = new ElementWalker(null, CopyClosure(element.Store, element));
			walker.DoTraverse(element);
			foreach (ModelElement reached in walker.Visited)
			{
				if (!elements.Contains(reached)) elements.Add(reached);
			}
		}

		/// <summary>Adds the elements as roots, with what the copy closure takes along.</summary>
		public void AddGraph(IEnumerable<ModelElement> rootElements, bool withEmbedded)
		{
			foreach (ModelElement element in rootElements) AddGraph(element, withEmbedded);
		}

		internal static IElementVisitorFilter CopyClosure(Store store, ModelElement root)
		{
			ChainingElementVisitorFilter filter = new ChainingElementVisitorFilter();
			foreach (DomainModel model in store.DomainModels)
			{
				IElementVisitorFilter modelFilter = model.GetClosureFilter(ClosureType.CopyClosure, new ModelElement[] { root });
				if (modelFilter != null) filter.AddFilter(modelFilter);
			}
			return filter;
		}

		/// <summary>A prototype holding the group's classes, property values and internal links.</summary>
		public ElementGroupPrototype CreatePrototype()
		{
			return new ElementGroupPrototype(this);
		}

		/// <summary>Whether the group holds the element.</summary>
		public bool Contains(ModelElement element) { return elements.Contains(element); }
	}

	/// <summary>
	/// A stored element of a prototype: its class and values.
	/// </summary>
	[Serializable]
	public partial class ProtoElementBase
	{
		internal ProtoElementBase(ModelElement element)
		{
			this.DomainClassId = element.GetDomainClass().Id;
			this.ElementId = element.Id;
			this.PropertyValues = new Dictionary<Guid, object>();
			foreach (DomainPropertyInfo property in element.GetDomainClass().AllDomainProperties)
			{
				this.PropertyValues[property.Id] = property.GetValue(element);
			}
		}

		/// <summary>The element's class.</summary>
		public Guid DomainClassId { get; private set; }
		/// <summary>The copied element's id.</summary>
		public Guid ElementId { get; private set; }
		internal Dictionary<Guid, object> PropertyValues { get; private set; }
	}

	/// <summary>A stored element.</summary>
	[Serializable]
	public partial class ProtoElement : ProtoElementBase
	{
		internal ProtoElement(ModelElement element) : base(element) { }
	}

	/// <summary>A stored link, with the ids of its stored role players.</summary>
	[Serializable]
	public partial class ProtoLink : ProtoElementBase
	{
		internal ProtoLink(ElementLink link) : base(link)
		{
			this.RolePlayers = link.RolePlayers.Select(p => new KeyValuePair<Guid, Guid>(p.Key, p.Value.Id)).ToList();
		}

		internal List<KeyValuePair<Guid, Guid>> RolePlayers { get; private set; }
	}

	/// <summary>
	/// A store-independent copy of an element group that can be merged into elements to make new
	/// elements: the toolbox items and the clipboard carry one.
	/// </summary>
	[Serializable]
	public partial class ElementGroupPrototype
	{
		private readonly List<ProtoElement> rootProtoElements = new List<ProtoElement>();
		private readonly List<ProtoElement> protoElements = new List<ProtoElement>();
		private readonly List<ProtoLink> protoLinks = new List<ProtoLink>();

		internal ElementGroupPrototype(ElementGroup group)
		{
			foreach (ModelElement element in group.Elements)
			{
				ElementLink link = element as ElementLink;
				if (link == null)
				{
					ProtoElement proto = new ProtoElement(element);
					protoElements.Add(proto);
					if (group.RootElements.Contains(element)) rootProtoElements.Add(proto);
				}
				else if (link.RolePlayers.All(p => group.Contains(p.Value)))
				{
					protoLinks.Add(new ProtoLink(link));
				}
			}
		}

		/// <summary>The stored roots.</summary>
		public ReadOnlyCollection<ProtoElement> RootProtoElements { get { return rootProtoElements.AsReadOnly(); } }
		/// <summary>Every stored element.</summary>
		public ReadOnlyCollection<ProtoElement> ProtoElements { get { return protoElements.AsReadOnly(); } }
		/// <summary>Every stored link.</summary>
		public ReadOnlyCollection<ProtoLink> ProtoLinks { get { return protoLinks.AsReadOnly(); } }
	}

	/// <summary>
	/// Copies elements into prototypes and merges prototypes into target elements, through the
	/// targets' CanMerge and MergeRelate.
	/// </summary>
	public partial class ElementOperations
	{
		private readonly Store store;

		/// <summary>Operations on the store.</summary>
		public ElementOperations(Store store) { this.store = store; }

		/// <summary>A prototype of the elements with what their copy closure takes along.</summary>
		public ElementGroupPrototype Copy(IEnumerable<ModelElement> elements)
		{
			ElementGroup group = new ElementGroup(store.DefaultPartition);
			group.AddGraph(elements, true);
			return group.CreatePrototype();
		}

		/// <summary>Whether every root of the prototype may be merged into the target.</summary>
		public bool CanMerge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			return targetElement != null && prototype != null && prototype.RootProtoElements.Count > 0
				&& prototype.RootProtoElements.All(root => targetElement.CallCanMerge(root, prototype));
		}

		/// <summary>
		/// Creates new elements and links from the prototype, then relates each new root to the
		/// target and names it if it has no name; in the current transaction.
		/// </summary>
		public ElementGroup Merge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			ElementGroup group = new ElementGroup(targetElement.Partition);
			Dictionary<Guid, ModelElement> created = new Dictionary<Guid, ModelElement>();
			foreach (ProtoElement proto in prototype.ProtoElements)
			{
				ModelElement element = store.ElementFactory.CreateElement(proto.DomainClassId, Assignments(proto));
				created[proto.ElementId] = element;
				if (prototype.RootProtoElements.Contains(proto)) group.Add(element);
			}
			foreach (ProtoLink proto in prototype.ProtoLinks)
			{
				DomainRelationshipInfo relationship = store.DomainDataDirectory.GetDomainRelationship(proto.DomainClassId);
				store.ElementFactory.CreateElementLink(relationship, Assignments(proto),
					proto.RolePlayers.Select(p => new RoleAssignment(p.Key, created[p.Value])).ToArray());
			}
			foreach (ModelElement root in group.RootElements)
			{
				targetElement.CallMergeRelate(root, group);
				// A new element that has a name property but no name yet, as a toolbox item's has,
				// is given one.
				if (DomainClassInfo.HasNameProperty(root) && string.IsNullOrEmpty(root.GetDomainClass().NameDomainProperty.GetValue(root) as string))
				{
					DomainClassInfo.SetUniqueName(root);
				}
			}
			return group;
		}

		private PropertyAssignment[] Assignments(ProtoElementBase proto)
		{
			return proto.PropertyValues.Where(p => store.DomainDataDirectory.FindDomainProperty(p.Key) != null)
				.Select(p => new PropertyAssignment(p.Key, p.Value)).ToArray();
		}
	}

	#endregion
}
