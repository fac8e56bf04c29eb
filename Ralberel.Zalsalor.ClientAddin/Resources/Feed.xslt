<?xml version="1.0" encoding="utf-8"?>
<!-- Turns an RSS feed into the feed browser's page: each item's title links to the item, and its
     description is cut to maxlen characters. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:param name="maxlen" select="200" />

  <xsl:template match="/">
    <html>
      <body style="font: 8pt Segoe UI, Tahoma, sans-serif; margin: 2px">
        <xsl:apply-templates select="rss/channel/item" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="item">
    <p>
      <a href="{link}"><xsl:value-of select="title" /></a>
      <br />
      <xsl:choose>
        <xsl:when test="string-length(description) &gt; $maxlen">
          <xsl:value-of select="concat(substring(description, 1, $maxlen), '...')" />
        </xsl:when>
        <xsl:otherwise>
          <xsl:value-of select="description" />
        </xsl:otherwise>
      </xsl:choose>
    </p>
  </xsl:template>
</xsl:stylesheet>
