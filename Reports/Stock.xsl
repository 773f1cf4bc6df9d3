<?xml version="1.0" encoding="utf-8"?>
<!--
<report_info>
	<TITLE>STOCK_REPORT_TITLE</TITLE>
	<USER_TITLE>Stock List</USER_TITLE>
	<LANGUAGES><LANGUAGE_ID>en</LANGUAGE_ID></LANGUAGES>
	<DEALER_INFO>NO</DEALER_INFO>
</report_info>
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="html" encoding="utf-8"/>
	<xsl:param name="sTitle"/>
	<xsl:param name="fontSize" select="10"/>

	<xsl:template match="/">
		<html>
			<head><title><xsl:value-of select="$sTitle"/></title></head>
			<body style="font-size:{$fontSize}pt">
				<h1><xsl:value-of select="$sTitle"/></h1>
				<ul>
					<xsl:for-each select="//ROW">
						<li><xsl:value-of select="ITEM"/>: <xsl:value-of select="QUANTITY"/></li>
					</xsl:for-each>
				</ul>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
