-- Stand-in for the ERP's database ems2espe (schema pub), which cannot be had here: the three tables that LdItemLoja, LdTribLoja and LdItemNaoTravaMeta write through dba.DbAcessoProgress.
CREATE DATABASE IF NOT EXISTS pub;

CREATE TABLE IF NOT EXISTS pub.[ld-item-loja] (
  [It-Codigo] VARCHAR(16) NOT NULL PRIMARY KEY,
  [Cod-Sit-Trib] INT NOT NULL DEFAULT 0,
  [Desc-Cupom] VARCHAR(60) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS pub.[ld-trib-loja] (
  [Cod-Sit-Trib] INT NOT NULL PRIMARY KEY,
  [Tipo-Trib] VARCHAR(10) NOT NULL DEFAULT '',
  [Desc-Sit-Trib] VARCHAR(60) NOT NULL DEFAULT '',
  [Perc-Sit-Trib] DECIMAL(10,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS pub.[ld-item-nao-trava-meta] (
  [it-codigo] VARCHAR(16) NOT NULL,
  [dt-validade] DATE NOT NULL,
  PRIMARY KEY ([it-codigo], [dt-validade])
);
