<%@ Page Language="C#" Inherits="GALRENO.Web.Connectors.Common.UniformConnectorHelpGenerator" %>
<%@ Import Namespace="System.Collections" %>
<%@ Import Namespace="GALRENO.Web.Connectors.Common" %>
<html>
	<head><title><%# Specification.ServiceName %></title></head>
	<body>
		<h1><%# Specification.ServiceName %></h1>
		<p><%# Specification.ServiceDescription %></p>
		<span id="spanWsdlList" runat="server">
			<h2>WSDL documents</h2>
			<ul>
			<asp:Repeater id="WsdlDocumentList" runat="server">
				<ItemTemplate><li><a href="<%# ((WsdlReference)((DictionaryEntry)Container.DataItem).Value).Href %>"><%# ((WsdlReference)((DictionaryEntry)Container.DataItem).Value).Description %></a></li></ItemTemplate>
			</asp:Repeater>
			</ul>
		</span>
		<span id="spanSchemaList" runat="server">
			<h2>Schema documents</h2>
			<ul>
			<asp:Repeater id="SchemaDocumentList" runat="server">
				<ItemTemplate><li><a href="<%# ((SchemaReference)((DictionaryEntry)Container.DataItem).Value).Href %>"><%# ((SchemaReference)((DictionaryEntry)Container.DataItem).Value).Description %></a></li></ItemTemplate>
			</asp:Repeater>
			</ul>
		</span>
	</body>
</html>
