-- Base de datos Compras: las tablas que usan las solicitudes de mercadería y los egresos.
-- T-SQL; se ejecuta sobre la base Compras ya creada.

create table EMPRESA (
    RUT_EMPRESA nvarchar(12) not null primary key,
    NOMBRE_FANTASIA nvarchar(100) not null,
    LOGO varbinary(max) null
);

create table BODEGA (
    COD_BODEGA int identity(1,1) not null primary key,
    RUT_EMPRESA nvarchar(12) not null references EMPRESA (RUT_EMPRESA),
    DESCRIPCION nvarchar(100) not null
);

create table PRODUCTO (
    COD_PRODUCTO int identity(1,1) not null primary key,
    NOMBRE nvarchar(100) not null,
    DESCRIPCION nvarchar(200) null,
    TAMANO decimal(18,4) null,
    UNIDAD_MEDIDA nvarchar(20) null
);

-- EMBALAJE es el valor de S_Enumerador.TiposEmbalaje.
create table OFRECE (
    COD_PRODUCTO int not null references PRODUCTO (COD_PRODUCTO),
    RUT_PROVEEDOR nvarchar(12) not null,
    PROVEEDOR nvarchar(100) not null,
    EMBALAJE int not null,
    UNIDADES_EMBALAJE decimal(18,2) not null,
    primary key (COD_PRODUCTO, RUT_PROVEEDOR)
);

create table DESPACHO (
    COD_DESPACHO int identity(1,1) not null primary key,
    FECHA_EGRESO datetime not null,
    MOTIVO nvarchar(500) null,
    SOLICITANTE nvarchar(100) not null,
    DESTINATARIO nvarchar(100) not null,
    RUT_DESTINATARIO nvarchar(12) null,
    DIRECCION nvarchar(200) null,
    COMUNA nvarchar(100) null,
    CHOFER nvarchar(100) null,
    RUT_CHOFER nvarchar(12) null,
    PATENTE nvarchar(10) null,
    RUT_EMPRESA nvarchar(12) not null references EMPRESA (RUT_EMPRESA),
    COD_BODEGA int not null references BODEGA (COD_BODEGA)
);

create table DETALLE_DESPACHO (
    COD_DETALLE int identity(1,1) not null primary key,
    COD_DESPACHO int not null references DESPACHO (COD_DESPACHO),
    COD_PRODUCTO int not null references PRODUCTO (COD_PRODUCTO),
    DESCRIPCION nvarchar(200) null,
    CANTIDAD decimal(18,2) not null,
    EMBALAJE int not null,
    UNIDADES_EMBALAJE decimal(18,2) not null
);
