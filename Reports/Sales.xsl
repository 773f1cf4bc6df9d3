<?xml version="1.0" encoding="utf-8"?>
<!--
<report_info>
	<TITLE>SALES_REPORT_TITLE</TITLE>
	<USER_TITLE></USER_TITLE>
	<LANGUAGES><LANGUAGE_ID>en</LANGUAGE_ID><LANGUAGE_ID>ar</LANGUAGE_ID></LANGUAGES>
	<DEALER_INFO>YES</DEALER_INFO>
</report_info>
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:msxsl="urn:schemas-microsoft-com:xslt" xmlns:gui="urn:GUIRes"
	exclude-result-prefixes="msxsl gui">
	<xsl:output method="html" encoding="utf-8"/>
	<xsl:param name="sReportDir"/>
	<xsl:param name="sTitle"/>
	<xsl:param name="sViewXml"/>
	<!-- A fragment, so that msxsl:node-set() takes it when no resource XML is given -->
	<xsl:param name="sResXml"><root/></xsl:param>
	<xsl:param name="bRTL" select="false()"/>
	<xsl:param name="fontSize" select="10"/>

	<xsl:template match="/">
		<html>
			<head>
				<title><xsl:value-of select="$sTitle"/></title>
				<meta name="report-folder" content="{$sReportDir}"/>
			</head>
			<body style="font-size:{$fontSize}pt">
				<xsl:attribute name="dir">
					<xsl:choose><xsl:when test="$bRTL">rtl</xsl:when><xsl:otherwise>ltr</xsl:otherwise></xsl:choose>
				</xsl:attribute>
				<img src="blank.gif" alt=""/>
				<h1><xsl:value-of select="$sTitle"/></h1>
				<p class="application"><xsl:value-of select="msxsl:node-set($sResXml)//data[@name='APP_NAME']"/></p>
				<p class="period"><xsl:value-of select="msxsl:node-set($sViewXml)//PERIOD"/></p>
				<table class="dealer">
					<tr>
						<td><xsl:value-of select="//DEALER_INFO/LEFT"/></td>
						<td><xsl:value-of select="//DEALER_INFO/MIDDLE"/></td>
						<td><xsl:value-of select="//DEALER_INFO/RIGHT"/></td>
					</tr>
				</table>
				<table class="rows">
					<tr>
						<th><xsl:value-of select="gui:GetString('COLUMN_ITEM')"/></th>
						<th><xsl:value-of select="gui:GetString('COLUMN_QUANTITY')"/></th>
						<th><xsl:value-of select="gui:GetString('COLUMN_PRICE')"/></th>
					</tr>
					<xsl:for-each select="//ROW">
						<tr>
							<td><xsl:value-of select="ITEM"/></td>
							<td><xsl:value-of select="QUANTITY"/></td>
							<td><xsl:value-of select="PRICE"/></td>
						</tr>
					</xsl:for-each>
				</table>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
